// Stand-in for the UFPS first-person kit (not UFPS's code): the player's HUD, health and menus,
// the enemies' shooter and the pause, as the game's scripts call them.
using System;
using UnityEngine;

public class vp_FPPlayerEventHandler : MonoBehaviour
{
	public HUDMessage HUDText = new HUDMessage();

	/// <summary>
	/// Shows a text on the HUD; here a console line.
	/// </summary>
	public class HUDMessage
	{
		public void Send(string text)
		{
			Console.WriteLine("HUD: " + text);
		}
	}
}

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
	public float MaxHealth = 1;
	public float m_CurrentHealth = 1;
	private bool dead;

	/// <summary>
	/// At 0 health or less the player dies: the death menu opens, once.
	/// </summary>
	public void Damage(float damage)
	{
		m_CurrentHealth -= damage;
		if (m_CurrentHealth <= 0 && !dead) {
			dead = true;
			GameObject.Find("RootUI").GetComponent<vp_UFPSMobileDemo>().openDeathMenu();
		}
	}
}

public class vp_Shooter : MonoBehaviour
{
	/// <summary>
	/// Shots a second.
	/// </summary>
	public float firingRate = 1;
	public float damage;
	public float range = 100;
	private float nextFireTime;
	private Vector3 weaponPositionFix;

	public void TryFire()
	{
		if (Time.time < nextFireTime) {
			return;
		}
		nextFireTime = Time.time + 1 / firingRate;
		// From the muzzle, 1 up and 1.2 ahead, so the shooter's own collider is not hit.
		Vector3 forward = transform.rotation * Vector3.forward;
		Vector3 muzzle = transform.position + new Vector3(0, 1, 0) + forward * 1.2f;
		RaycastHit hit;
		if (!Physics.Linecast(muzzle, muzzle + forward * range, out hit)) {
			Console.WriteLine(name + " fires and misses");
			return;
		}
		Console.WriteLine(name + " fires and hits " + hit.collider.name);
		vp_FPPlayerDamageHandler target = hit.collider.GetComponent<vp_FPPlayerDamageHandler>();
		if (target != null) {
			target.Damage(damage);
		}
	}

	public void setWeaponPostionFix(Vector3 offset)
	{
		weaponPositionFix = offset;
	}
}

public class vp_UFPSMobileDemo : MonoBehaviour
{
	public void openWinMenu()
	{
		Console.WriteLine("menu: win");
		vp_TimeUtility.Paused = true;
	}

	public void openDeathMenu()
	{
		Console.WriteLine("menu: death");
		vp_TimeUtility.Paused = true;
	}
}

public static class vp_TimeUtility
{
	public static bool Paused
	{
		get { return Time.timeScale == 0; }
		set { Time.timeScale = value ? 0 : 1; }
	}
}
