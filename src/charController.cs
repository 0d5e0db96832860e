using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player character. Every sound of a level plays through the persistent AudioController.
/// </summary>
public class charController : MonoBehaviour {

	public audioController soundController;
	public float health;
	public bool onHardSurface;
	public bool doubleJump;
	public bool movingLeft;
	public bool movingRight;
	public int curJerks;
	float startHealth;

	void Awake(){
		soundController = GameObject.Find ("AudioController").GetComponent<audioController>();
		startHealth = health;
		// menuController.restartLevel carries the jerk count across a reload through "addjerks".
		curJerks = PlayerPrefs.GetInt ("addjerks");
		showJerk ();
	}

	public void showJerk(){
		if(GameObject.Find ("jerksText") != null){
			GameObject.Find ("jerksText").GetComponent<Text>().text = "" + curJerks;
		}
	}

	public void AddJerks(int jerks){
		curJerks += jerks;
		showJerk ();
	}

	// Health never rises past what the character started with.
	public void AddHealth(int amount){
		health += amount;
		if(health > startHealth){
			health = startHealth;
		}
	}

	public void takeDamage(float damage, bool playSound){
		health -= damage;
		if(playSound){
			soundController.PlaySound("takeDamage", transform.position, 1);
		}
	}
}
