/*
 * Plays one-shot sound effects by name at a world position, picking a random clip from the array
 * that matches the name. Loudness comes from the saved "sound" mixer value, turned into a playback
 * volume and multiplied by the caller's factor. The object survives scene loads, so every scene
 * reaches the same instance; menuController finds it by the object name AudioController and also
 * plays its own AudioSource as a button click.
 */
using UnityEngine;
using UnityEngine.Audio;

public class audioController : MonoBehaviour {
        public AudioMixer master;
        public AudioClip[] attack;
        public AudioClip[] takeDamage;
        public AudioClip[] jump;
        public AudioClip[] pickJerk;
        public AudioClip[] pickHealth;
        public AudioClip[] dead;
        public AudioClip[] footstepGround;
        public AudioClip[] Jumper;
        public AudioClip[] landing;
        public AudioClip[] pickCrystal;
        public AudioClip[] checkpoint;
        public AudioClip[] sandstorm;
        public AudioClip[] hitenemy, wallbreak, jerking, pickChest, throwAxe, hitwood, mummy, mummyDeath, mage, mageDeath, iceball, fireball, blackball, scar, scarDeath;
        public AudioClip menuMusic, levelMusic1, levelMusic2, levelMusic3, levelMusic4, levelMusicAdd, levelEnd;

        /// <summary>
        /// Scratch value recomputed on every PlaySound call; it carries nothing from one call to
        /// the next.
        /// </summary>
        private float volume;

        public void PlaySound(string clip, Vector3 pos, float vol){
	        // Both branches start from (sound + 40) / 40, where sound is the saved mixer value: 0
	        // gives 1.0, -20 gives 0.5, -40 gives 0. Any vol other than 1 scales that result, so
	        // sound -20 with vol 0.5 plays at 0.25; vol 1 gives the same result as multiplying by
	        // 1.
	        if(vol == 1){
		        volume = PlayerPrefs.GetFloat ("sound");
		        volume = (volume + 40) / 40;
	        }else{
		        volume = PlayerPrefs.GetFloat ("sound");
		        volume = (volume + 40) / 40;
		        volume *= vol;
	        }

	        // Each case picks an index with Random.Range(0, Length), whose integer upper bound is
	        // exclusive, so any clip in the array can play. The array for a requested name must
	        // hold at least one clip, because an empty one has no valid index. A name that matches
	        // no case plays nothing.
	        switch(clip)
	        {
		case "attack":
			AudioSource.PlayClipAtPoint(attack[Random.Range(0, attack.Length)], pos, volume);
			break;
		case "takeDamage":
			AudioSource.PlayClipAtPoint(takeDamage[Random.Range(0, takeDamage.Length)], pos, volume);
			break;
		case "jump":
			AudioSource.PlayClipAtPoint(jump[Random.Range(0, jump.Length)], pos, volume);
			break;
		case "pickJerk":
			AudioSource.PlayClipAtPoint(pickJerk[Random.Range(0, pickJerk.Length)], pos, volume);
			break;
		case "pickHealth":
			AudioSource.PlayClipAtPoint(pickHealth[Random.Range(0, pickHealth.Length)], pos, volume);
			break;
		case "dead":
			AudioSource.PlayClipAtPoint(dead[Random.Range(0, dead.Length)], pos, volume);
			break;
		case "footstepGround":
			AudioSource.PlayClipAtPoint(footstepGround[Random.Range(0, footstepGround.Length)], pos, volume);
			break;
		case "Jumper":
			AudioSource.PlayClipAtPoint(Jumper[Random.Range(0, Jumper.Length)], pos, volume);
			break;
		case "landing":
			AudioSource.PlayClipAtPoint(landing[Random.Range(0, landing.Length)], pos, volume);
			break;
		case "pickCrystal":
			AudioSource.PlayClipAtPoint(pickCrystal[Random.Range(0, pickCrystal.Length)], pos, volume);
			break;
		case "checkpoint":
			AudioSource.PlayClipAtPoint(checkpoint[Random.Range(0, checkpoint.Length)], pos, volume);
			break;
		case "sandstorm":
			AudioSource.PlayClipAtPoint(sandstorm[Random.Range(0, sandstorm.Length)], pos, volume);
			break;
		case "hitenemy":
			AudioSource.PlayClipAtPoint(hitenemy[Random.Range(0, hitenemy.Length)], pos, volume);
			break;
		case "wallbreak":
			AudioSource.PlayClipAtPoint(wallbreak[Random.Range(0, wallbreak.Length)], pos, volume);
			break;
		case "jerking":
			AudioSource.PlayClipAtPoint(jerking[Random.Range(0, jerking.Length)], pos, volume);
			break;
		case "pickChest":
			AudioSource.PlayClipAtPoint(pickChest[Random.Range(0, pickChest.Length)], pos, volume);
			break;
		case "throwAxe":
			AudioSource.PlayClipAtPoint(throwAxe[Random.Range(0, throwAxe.Length)], pos, volume);
			break;
		case "hitwood":
			AudioSource.PlayClipAtPoint(hitwood[Random.Range(0, hitwood.Length)], pos, volume);
			break;
		case "mummy":
			AudioSource.PlayClipAtPoint(mummy[Random.Range(0, mummy.Length)], pos, volume);
			break;
		case "mummyDeath":
			AudioSource.PlayClipAtPoint(mummyDeath[Random.Range(0, mummyDeath.Length)], pos, volume);
			break;
		case "mage":
			AudioSource.PlayClipAtPoint(mage[Random.Range(0, mage.Length)], pos, volume);
			break;
		case "mageDeath":
			AudioSource.PlayClipAtPoint(mageDeath[Random.Range(0, mageDeath.Length)], pos, volume);
			break;
		case "scar":
			AudioSource.PlayClipAtPoint(scar[Random.Range(0, scar.Length)], pos, volume);
			break;
		case "scarDeath":
			AudioSource.PlayClipAtPoint(scarDeath[Random.Range(0, scarDeath.Length)], pos, volume);
			break;
		case "iceball":
			AudioSource.PlayClipAtPoint(iceball[Random.Range(0, iceball.Length)], pos, volume);
			break;
		case "fireball":
			AudioSource.PlayClipAtPoint(fireball[Random.Range(0, fireball.Length)], pos, volume);
			break;
		case "blackball":
			AudioSource.PlayClipAtPoint(blackball[Random.Range(0, blackball.Length)], pos, volume);
			break;
		// levelEnd is a single clip, not an array, so it plays without a random pick.
		case "levelEnd":
			AudioSource.PlayClipAtPoint(levelEnd, pos, volume);
			break;
	        }
        }

	void Awake() {
		// Keeps this object alive across scene loads so one instance serves every scene;
		// menuController.ResetProgress destroys it explicitly.
		DontDestroyOnLoad(gameObject);
	}
}
