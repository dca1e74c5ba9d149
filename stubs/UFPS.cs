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
}

public class vp_Shooter : MonoBehaviour
{
	/// <summary>
	/// Shots a second.
	/// </summary>
	public float firingRate = 1;
	private float nextFireTime;
	private Vector3 weaponPositionFix;

	public void TryFire()
	{
		if (Time.time < nextFireTime) {
			return;
		}
		nextFireTime = Time.time + 1 / firingRate;
		Console.WriteLine(name + " fires");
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
