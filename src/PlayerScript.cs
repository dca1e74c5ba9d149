/*
 * Drives the player object. It places the player at the current level's start, wires the sit and
 * stand buttons, applies armor to health, and spends first-aid kits through PlayerModel. Awake
 * positions the player, and Start then starts the game through GameManager.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public float sitDownDeltaY = 0;

    private GameObject sitButton;

    private GameObject standButton;

    private bool isSitDowned;

    public TextMesh healthLabelTitle;

    private vp_FPPlayerDamageHandler damageHandler;

    public TextMesh aidsButton;

    public TextMesh menuBar;

    public GameObject FPSCamera;

    void Awake(){
		GameManager.instance.setupCounter();

        // The Level's Euler angles are converted to a rotation; doing this in Awake places the
        // player before any Start runs.
        this.transform.position = GameManager.instance.getCurrentLevel().startPosition;
        this.transform.rotation = Quaternion.Euler(GameManager.instance.getCurrentLevel().startRotation);
    }

    void Start()
    {
        // Objects named SitButton and StandButton must exist and be active when Start runs,
        // because GameObject.Find skips inactive objects.
        this.sitButton = GameObject.Find("SitButton");
        this.standButton = GameObject.Find("StandButton");

        this.standButton.SetActive(false);
        this.sitButton.SetActive(true);

        this.damageHandler = this.gameObject.GetComponent<vp_FPPlayerDamageHandler>();

        GameManager.startGame(this.transform.GetComponent<vp_FPPlayerEventHandler>());

        if (GameManager.instance.hasArmor)
        {
            // Armor raises both the limit and current health to 1.5, while useAids never heals
            // above 1.
            this.damageHandler.MaxHealth = 1.5f;
            this.damageHandler.m_CurrentHealth = 1.5f;

            this.healthLabelTitle.text = "Health+Armor";
        }

        this.updateAidsButton();
        Debuger.Log("player start ");
    }

    void Update()
    {
    }

    public void sitDown()
    {
        // Standing raises the player by sitDownDeltaY and sitting lowers by the same amount, so
        // the two moves cancel.
        if (this.isSitDowned == true)
        {
            this.transform.position += new Vector3(0f, this.sitDownDeltaY, 0f);
            this.standButton.SetActive(false);
            this.sitButton.SetActive(true);
        }
        else
        {
            this.transform.position += new Vector3(0f, -this.sitDownDeltaY, 0f);
            this.standButton.SetActive(true);
            this.sitButton.SetActive(false);
        }

        this.isSitDowned = !this.isSitDowned;
    }

    public void useAids()
    {
        // Full health blocks use, so no kit is spent at 1 or above.
        if (this.damageHandler.m_CurrentHealth >= 1)
        {
            return;
        }

        int aids = PlayerModel.instance.getAids();
        aids--;
        PlayerModel.instance.setAids(aids);

        // Example: health 0.8 plus 0.3 is 1.1, which is capped to 1.
        this.damageHandler.m_CurrentHealth = this.damageHandler.m_CurrentHealth + 0.3f;
        if (this.damageHandler.m_CurrentHealth > 1)
        {
            this.damageHandler.m_CurrentHealth = 1;
        }

        this.updateAidsButton();
    }

    private void updateAidsButton() 
    {
        // At zero kits the button is hidden rather than showing 0.
        if (PlayerModel.instance.getAids() <= 0)
        {
            this.aidsButton.gameObject.SetActive(false);
        }
        else
        {
            this.aidsButton.text = PlayerModel.instance.getAids().ToString();
        }
    }

}
