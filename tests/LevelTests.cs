/*
 * Tests of level behaviours run one at a time without a running engine. Each test builds the few
 * objects a behaviour looks up, by name or tag, through the Scene base class. It sends engine
 * messages such as Start, Update and trigger or collision entries by hand, then checks positions,
 * Animator flags, PlayerPrefs and printed clip lines. The ball test shows that one frame uses a
 * deltaTime of 0.1: a speed of 2 moving left gives x of -0.2. The Character's health starts at
 * 100, since a 10-damage ball leaves 90.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What happens inside a level: enemies, ground, pickups, platforms, locks and checkpoints.</summary>
public class LevelTests : Scene {
	/// <summary>
	/// Builds an enemy that has a body with an Animator as child 0, a Puppet2D rig with a "bone_12"
	/// bone and a kinematic head, and a detection range of 5. Start is sent before the enemy is
	/// returned, so tests begin from its started state.
	/// </summary>
	static enemyController Enemy(float x, bool mummy = false, bool mage = false, bool scar = false) {
		GameObject obj = Make("enemy", "Enemy");
		obj.transform.position = new Vector3(x, 0, 0);
		Make("body", parent: obj).AddComponent<Animator>();
		obj.AddComponent<Rigidbody2D>();
		obj.AddComponent<PolygonCollider2D>();
		GameObject rig = Make("rig", parent: obj);
		rig.AddComponent<Puppet2D_GlobalControl>();
		Make("bone_12", parent: rig);
		enemyController enemy = obj.AddComponent<enemyController>();
		enemy.mummy = mummy;
		enemy.mage = mage;
		enemy.scar = scar;
		enemy.range = 5;
		enemy.delay = 0.05f;
		enemy.speed = 1;
		enemy.max_speed = 10;
		enemy.health = 40;
		enemy.enemyLife = Make("life").AddComponent<Slider>();
		enemy.head = Make("head", parent: rig);
		enemy.head.AddComponent<Rigidbody2D>().isKinematic = true;
		Send(enemy, "Start");
		return enemy;
	}

	static Collider2D Trigger(string tag) {
		return Make(tag, tag).AddComponent<BoxCollider2D>();
	}

	[Fact]
	public void EnemyOutOfRangeWalksItsFacingWayAndTurnsOnceAtAnEdge() {
		// At x 20 the character is far outside the range of 5, so the enemy only patrols.
		Character().transform.position = new Vector3(20, 0, 0);
		enemyController enemy = Enemy(0);
		Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
		Frame(enemy);
		Assert.True(enemy.transform.GetChild(0).GetComponent<Animator>().GetBool("walk"));
		Assert.True(body.velocity.x < 0);

		Collider2D edge = Trigger("platformEnd");
		// The edge is entered twice in a row, yet the next frame still moves right, so the second
		// entry did not turn the enemy back.
		Send(enemy, "OnTriggerEnter2D", edge);
		Send(enemy, "OnTriggerEnter2D", edge);
		// Velocity is zeroed so that its sign after the next frame shows only the current walking
		// direction.
		body.velocity = new Vector2(0, 0);
		Frame(enemy);
		Assert.True(body.velocity.x > 0);
		Assert.Equal(-1, enemy.transform.localScale.z);

		// After five more frames, a third edge entry does turn it back, so only entries right
		// after a turn are ignored.
		for (int i = 0; i < 5; i++) {
			Frame(enemy);
		}
		Send(enemy, "OnTriggerEnter2D", edge);
		body.velocity = new Vector2(0, 0);
		Frame(enemy);
		Assert.True(body.velocity.x < 0);
	}

	[Fact]
	public void MummyInRangeHurtsTheCharacterWithASandstorm() {
		charController hero = Character();
		Make("Main Camera");
		enemyController mummy = Enemy(3, mummy: true);
		mummy.storm = Make("storm").AddComponent<ParticleSystem>();
		Frame(mummy);
		Frame(mummy);
		// Two frames in range cost 10 health, from 100 to 90.
		Assert.Equal(90, hero.health);
		Assert.Contains("clip sandstorm", log);
	}

	[Fact]
	public void MageInRangeThrowsABallAtTheCharacter() {
		Character().transform.position = new Vector3(-3, 0, 0);
		enemyController mage = Enemy(0, mage: true);
		GameObject prefab = Make("ball");
		prefab.AddComponent<physicsBall>();
		mage.iceball = mage.fireball = mage.darkball = prefab;
		for (int i = 0; i < 3; i++) {
			Frame(mage);
		}
		// Single requires exactly one ball besides the prefab after three frames. Its dir is -1
		// because the character stands left of the mage, at x -3.
		Assert.Equal(-1, Object.FindObjectsOfType<physicsBall>().Single(b => b.gameObject != prefab).dir);
	}

	[Theory]
	[InlineData(true, false, "mummyDeath", 5)]
	[InlineData(false, true, "scarDeath", 10)]
	public void EnemyInADeathZoneDiesOnceWithItsReward(bool mummy, bool scar, string sound, int reward) {
		Character().transform.position = new Vector3(20, 0, 0);
		Make("crystallbg").AddComponent<Animator>();
		enemyController enemy = Enemy(0, mummy: mummy, scar: scar);
		enemy.crystal = Make("crystal");
		// The rig is fetched while the enemy is alive, so its enabled flag can still be checked
		// after the enemy compares equal to null.
		Puppet2D_GlobalControl rig = enemy.GetComponentsInChildren<Puppet2D_GlobalControl>()[0];
		Send(enemy, "OnTriggerEnter2D", Trigger("death"));
		for (int i = 0; i < 20; i++) {
			Frame(enemy);
		}
		// The enemy is still there after 20 frames but gone after 26. Death therefore ends between
		// those frames.
		Assert.False(enemy == null);
		for (int i = 0; i < 6; i++) {
			Frame(enemy);
		}
		Assert.True(enemy == null);
		Assert.False(rig.enabled);
		// The reward follows the InlineData rows: a mummy gives 5 crystals and a scar gives 10.
		Assert.Equal(reward, PlayerPrefs.GetInt("levelcrystals"));
		// Exactly one log line for the death sound across all 26 frames shows the death runs once.
		Assert.Single(log.Split('\n'), line => line.StartsWith("clip " + sound));
	}

	[Fact]
	public void ExitDoorOpensOnceEveryEnemyIsDestroyed() {
		GameObject door = Make("door");
		BoxCollider2D collider = door.AddComponent<BoxCollider2D>();
		GameObject[] enemies = { Make("a"), Make("b") };
		endLevelLock exit = Make("lock").AddComponent<endLevelLock>();
		exit.door = door;
		exit.enemies = enemies;
		Send(exit, "Start");
		// The stub's Destroy with no delay takes effect at once, so the next frame already sees
		// one enemy fewer while the door stays closed.
		Object.Destroy(enemies[0]);
		Frame(exit);
		Assert.False(collider.enabled);
		Object.Destroy(enemies[1]);
		Frame(exit);
		Assert.True(collider.enabled);
	}

	[Fact]
	public void GuideFliesToItsWaypointAndMovesOnWithThePlayer() {
		GameObject player = Make("player", "Player");
		Transform tansy = Make("Tansy").transform;
		ParticleSystem trail = Make("Fly_tansy_light").AddComponent<ParticleSystem>();
		GameObject path = Make("path");
		foreach (float x in new[] { 4f, 10f, -6f }) {
			Make("waypoint", parent: path).transform.position = new Vector3(x, 0, 0);
		}
		endlevelPointer guide = path.AddComponent<endlevelPointer>();
		Send(guide, "Start");
		Frame(guide);
		// After one frame the guide has moved to x 0.4, on its way to the first waypoint at 4.
		Assert.Equal(40, trail.emissionRate, 0.001);
		Assert.Equal(0.4f, tansy.position.x, 0.001);
		Assert.Equal(0.5f, tansy.localScale.x);

		player.transform.position = new Vector3(9, 0, 0);
		Frame(guide);
		// With the player at x 9, the emission rises to 64 and the guide moves back left, so its x
		// scale flips sign.
		Assert.Equal(64, trail.emissionRate, 0.001);
		Assert.True(tansy.position.x < 0.4f);
		Assert.Equal(-0.5f, tansy.localScale.x);
	}

	[Fact]
	public void CastleDriftsAndTurnsOnlyAtFullTimeScale() {
		floatingCastle castle = Make("castle").AddComponent<floatingCastle>();
		castle.speed = 2;
		castle.torque = 5;
		Send(castle, "Awake");
		Frame(castle);
		// Drift continues when timeScale is 0 (x goes 0.1 then 0.2), but the rotation stays where
		// the first frame left it.
		Assert.Equal(0.1f, castle.transform.position.x, 0.001);
		Quaternion turned = castle.transform.localRotation;
		Assert.NotEqual(Quaternion.identity, turned);

		Time.timeScale = 0;
		Frame(castle);
		Assert.Equal(0.2f, castle.transform.position.x, 0.001);
		Assert.Equal(turned, castle.transform.localRotation);
	}

	[Fact]
	public void GroundLandsCharacterAndBossAndQuenchesBalls() {
		charController hero = Character();
		Animator heroAnim = hero.GetComponent<Animator>();
		groundController ground = Make("ground").AddComponent<groundController>();
		ground.dropEffect = Make("dust");
		Send(ground, "Awake");
		Collider2D check = Make("groundCheck", "groundCheck", hero.gameObject).AddComponent<BoxCollider2D>();
		hero.doubleJump = true;
		heroAnim.SetBool("jump", true);
		Send(ground, "OnTriggerEnter2D", check);
		Assert.True(hero.onHardSurface);
		Assert.False(hero.doubleJump || heroAnim.GetBool("jump"));
		Assert.Contains("clip landing", log);
		// Two "dust" objects mean the template plus one landing clone. The stub keeps clone names
		// unchanged.
		Assert.Equal(2, GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "dust"));
		// Leaving the ground clears onHardSurface and sets the jump flag back on.
		Send(ground, "OnTriggerExit2D", check);
		Assert.False(hero.onHardSurface);
		Assert.True(heroAnim.GetBool("jump"));

		GameObject boss = Make("boss");
		boss.AddComponent<Animator>();
		bossEnemy bossEnemy = boss.AddComponent<bossEnemy>();
		bossEnemy.doubleJump = true;
		// The boss is found through the parent of its "groundCheckboss" child, which carries the
		// bossEnemy.
		Send(ground, "OnTriggerEnter2D", Make("groundCheckboss", parent: boss).AddComponent<BoxCollider2D>());
		Assert.True(bossEnemy.onHardSurface && !bossEnemy.doubleJump);

		Collider2D ball = Trigger("fireball");
		ParticleSystem sparks = ball.gameObject.AddComponent<ParticleSystem>();
		Send(ground, "OnTriggerEnter2D", ball);
		Assert.False(sparks.enableEmission);
		// Moving time forward 2 seconds passes the delayed Destroy given to the quenched ball.
		Time.time += 2;
		Assert.True(ball == null);
	}

	[Fact]
	public void HardSurfaceHitSpawnsItsEffectAndRestoresGravity() {
		charController hero = Character();
		hero.GetComponent<Rigidbody2D>().gravityScale = 0;
		groundHit hit = Make("feet").AddComponent<groundHit>();
		hit.effect = Make("spark");
		Send(hit, "Awake");
		// The spark clone must appear at the contact point (3, 4), and the character's gravity
		// scale goes from 0 back to 2.
		Send(hit, "OnCollisionEnter2D", new Collision2D { gameObject = Make("rock", "hardsurface"), contacts = new[] { new ContactPoint2D { point = new Vector2(3, 4) } } });
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "spark" && t.position.Equals(new Vector3(3, 4, 0)));
		Assert.Equal(2, hero.GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void CheckpointRemembersTakenItemsAndKilledEnemies() {
		itemSaver saver = Level();
		// item1 and enemy0 are removed before saving. After Clear and a rebuild, loading must
		// remove them again, leaving only item0 and enemy1 besides the saver.
		Object.Destroy(GameObject.Find("item1"));
		Object.Destroy(GameObject.Find("enemy0"));
		saver.saveItems();
		saver.saveEnemies();

		Clear();
		saver = Level();
		saver.loadItems();
		saver.loadEnemies();
		Assert.Equal(new[] { "item0", "enemy1" }, GameObject.FindObjectsOfType<Transform>().Select(t => t.name).Where(n => n != "saver"));

		saver.resetItems();
		saver.resetEnemies();
		// Both reset calls must leave the keys of the removed objects reading 0.
		Assert.Equal(0, PlayerPrefs.GetInt("item1") + PlayerPrefs.GetInt("enemy0"));
	}

	static itemSaver Level() {
		Make("item0", "item");
		Make("item1", "item");
		Make("enemy0", "Enemy");
		Make("enemy1", "Enemy");
		itemSaver saver = Make("saver").AddComponent<itemSaver>();
		Send(saver, "Awake");
		return saver;
	}

	[Fact]
	public void LocksHideForUnlockedWorldsAndLevels() {
		Application.LoadLevel("worldselect");
		Transform player = Make("player", "Player").transform;
		levelLocker locker = Make("locker").AddComponent<levelLocker>();
		locker.locks = new[] { Make("lock1"), Make("lock2"), Make("lock3") };
		for (int i = 0; i < 3; i++) {
			locker.locks[i].transform.position = new Vector3(i + 1, 0, 0);
		}
		// With worlds 1 and 2 unlocked, lock1 and lock2 hide, and the player is placed at lock2's
		// x of 2.
		PlayerPrefs.SetInt("levelselect1", 1);
		PlayerPrefs.SetInt("levelselect2", 1);
		Send(locker, "Start");
		Assert.Equal(new[] { false, false, true }, locker.locks.Select(l => l.activeSelf));
		Assert.Equal(2, player.position.x);

		PlayerPrefs.SetInt("levelselect2", 0);
		// With world 2 locked again and its alert pending, the first Start keeps the player at 2.
		// The next Start moves it back to lock1 at x 1.
		PlayerPrefs.SetInt("world2alert", 1);
		Send(locker, "Start");
		Assert.Equal(2, player.position.x);
		Send(locker, "Start");
		Assert.Equal(1, player.position.x);

		// Inside "levelselect1", the locks stand for levels, and only "level1" is unlocked.
		Application.LoadLevel("levelselect1");
		locker.locks = new[] { Make("level1"), Make("level2") };
		PlayerPrefs.SetInt("level1", 1);
		Send(locker, "Start");
		Assert.Equal(new[] { false, true }, locker.locks.Select(l => l.activeSelf));
	}

	[Fact]
	public void PlayerRidesThePlatformItStandsOn() {
		GameObject player = Make("player", "Player");
		physicsPlatform[] platforms = { Make("p1").AddComponent<physicsPlatform>(), Make("p2").AddComponent<physicsPlatform>() };
		movableplatformController mover = Make("mover").AddComponent<movableplatformController>();
		mover.platforms = platforms.Select(p => p.gameObject).ToArray();
		Send(mover, "Awake");
		Collision2D touch = new Collision2D { gameObject = player };
		// Only the second platform is touched, so the player must become a child of that platform
		// alone, and leaving it must unparent the player.
		Send(platforms[1], "OnCollisionEnter2D", touch);
		Frame(mover);
		Assert.Same(platforms[1].transform, player.transform.parent);

		Send(platforms[1], "OnCollisionExit2D", touch);
		Frame(mover);
		Assert.Null(player.transform.parent);
	}

	[Fact]
	public void PickupsRewardTheCharacterAndAreGone() {
		charController hero = Character();
		hero.health = 90;
		Text jerks = Make("jerksText").AddComponent<Text>();
		Make("crystallbg").AddComponent<Animator>();
		GameObject effect = Make("effect");
		// Each pass sets one kind flag through Pickup and touches the item with the character's
		// collider. The item must be gone right after.
		foreach (string kind in new[] { "jerk", "hp", "chest", "crystal" }) {
			pickItem item = Pickup(kind, effect);
			Send(item, "OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
			Assert.True(item == null);
		}
		// Jerks go from 0 to 1 and the text shows "1". Health climbs from 90 to the 100 cap. The
		// chest and the crystal together give 11 level crystals.
		Assert.Equal(new object[] { 1, "1", 100f, 11 }, new object[] { hero.curJerks, jerks.text, hero.health, PlayerPrefs.GetInt("levelcrystals") });
		foreach (string sound in new[] { "pickJerk", "pickHealth", "pickChest", "pickCrystal" }) {
			Assert.Contains("clip " + sound, log);
		}
		// Five effects mean the template plus one clone per pickup.
		Assert.Equal(5, GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "effect"));
	}

	static pickItem Pickup(string kind, GameObject effect) {
		GameObject obj = Make(kind, "item");
		pickItem item = obj.AddComponent<pickItem>();
		// Sets the public bool field named after the kind, such as "hp", to true.
		typeof(pickItem).GetField(kind).SetValue(item, true);
		item.effect = effect;
		item.shinyeffect = Make("shine");
		item.shinyeffect.AddComponent<ParticleSystem>();
		Send(item, "Awake");
		return item;
	}

	[Fact]
	public void CrystalSparklesOnlyNearThePlayer() {
		Character();
		pickItem crystal = Pickup("crystal", null);
		// After Awake the crystal's first child carries a particle system, which is the sparkle
		// checked here.
		ParticleSystem sparkle = crystal.transform.GetChild(0).GetComponent<ParticleSystem>();
		// The sparkle is off at distance 7 from the character and on at distance 5.
		crystal.transform.position = new Vector3(7, 0, 0);
		Frame(crystal);
		Assert.False(sparkle.enableEmission);
		crystal.transform.position = new Vector3(5, 0, 0);
		Frame(crystal);
		Assert.True(sparkle.enableEmission);
	}

	[Fact]
	public void MagesBallFliesItsWayAndHurtsTheCharacter() {
		charController hero = Character();
		physicsBall ball = Make("ball").AddComponent<physicsBall>();
		ball.dir = -1;
		ball.speed = 2;
		Frame(ball);
		// One frame moves the ball -1 × 2 × 0.1 = -0.2 along x.
		Assert.Equal(-0.2f, ball.transform.position.x, 0.001);
		Send(ball, "OnTriggerEnter2D", hero.GetComponent<BoxCollider2D>());
		Assert.Equal(90, hero.health);
		Assert.Contains("clip takeDamage", log);
		Assert.True(ball == null);
	}
}
