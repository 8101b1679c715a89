/*
 * Applies a pickup's power-up to the runner's player, with the static flags jump, speed and
 * master, set elsewhere, choosing which one. Start runs as a coroutine: it waits 0.3 seconds,
 * hides the object, then applies the first flag set, in that order, by writing PlayerController
 * statics, including which single texture flag is on. It then removes this component. If no flag
 * is set, the object is only hidden.
 */
using UnityEngine;
using System.Collections;

public class itemPoder : MonoBehaviour {

    public static bool jump;
    public static bool speed;
    public static bool master;

    public PlayerController enlace;

    /// <summary>
    /// Unstoppable duration given to the player by the master power-up; it can be set per instance
    /// and is 13 by default.
    /// </summary>
    public float timeUnstoppable = 13;

	// Use this for initialization
	IEnumerator Start () 
	{
        enlace = (PlayerController)FindObjectOfType(typeof(PlayerController));

        yield return new WaitForSeconds(0.3f);

        gameObject.SetActive(false);
        
        if (jump)
        {
            jump = false;
            PlayerController.doubleJumpEnabled = true;
            // Double jump lasts 42 for this pickup, against 13 under master.
            PlayerController.timeDoubleJump = 42;

            PlayerController.texturaMinichip2 = true;
            PlayerController.texturaFestival = false;
            PlayerController.texturaTosh = false;
            AudioManager.playSound(AudioManager.GALLETA);
            Destroy(GetComponent(typeof(itemPoder)));
        }
        else if (speed)
        {
            speed = false;
            enlace.correr.gameObject.SetActive(true);
            PlayerController.unstoppableEnabled = true;
            PlayerController.MAX_VELOCITY = 8;
            PlayerController.texturaFestival = true;
            PlayerController.texturaTosh = false;
            PlayerController.texturaMinichip2 = false;
            AudioManager.playSound(AudioManager.GALLETA);
            Destroy(GetComponent(typeof(itemPoder)));
        }
        else if (master)
        {
            master = false;
            enlace.correr.gameObject.SetActive(true);
            Camera.main.gameObject.AddComponent(typeof(superPowerOff));
            superPowerOff.timeSuperPower = true;
            PlayerController.doubleJumpEnabled = true;
            PlayerController.timeDoubleJump = 13;
            PlayerController.unstoppableEnabled = true;
            PlayerController.timeUnstoppable = timeUnstoppable;
            PlayerController.MAX_VELOCITY = 8;
            PlayerController.texturaTosh = true;
            PlayerController.texturaMinichip2 = false;
            PlayerController.texturaFestival = false;
            PlayerController.revive = true;
            AudioManager.playSound(AudioManager.GALLETA);
            Destroy(GetComponent(typeof(itemPoder)));
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
