/*
 * Copies the armor, aids, gold and money balances from PlayerModel into the header labels every
 * frame, so a change made anywhere appears on the next frame.
 */
using System.Xml.Schema;
using UnityEngine;
public class MenuHeaderScript : MonoBehaviour {
	
	public UILabel armory;
	public UILabel aids;
	public UILabel gold;
	public UILabel money;
	
	// Update is called once per frame
	void Update () {
		armory.text = PlayerModel.instance.getArmory().ToString();
		aids.text = PlayerModel.instance.getAids().ToString();
		gold.text = PlayerModel.instance.getGold().ToString();
		money.text = PlayerModel.instance.getMoney().ToString();
	}
}
