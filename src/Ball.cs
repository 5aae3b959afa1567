/*
 * Drives one physics-driven game piece that is reset and re-skinned, by enum index into
 * ResourceManager sprite arrays, as a colored ball, bomb, boss, rock, seed drop, link, UFO or one
 * of their covered, frozen and jailed variants. Each full Init* method first calls Init to clear
 * flags, counters, coroutines and visual layers, then sets ballType, sprites, collider radii, mass
 * and a sorting base. Later calls such as Damage, MarkBall, ShowGlowEffect and the ChangeBallType
 * overloads read ballType and hp to choose sprites and sorting bands. The destroy methods play an
 * effect and then hand the object to GameMaster.ReturnBall, so a reused object depends on an Init*
 * call to clear its previous state.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake. It has the same name as the inherited Component.transform member, so inside
	/// this class the bare name means this field; most code here goes through gameObject.transform
	/// instead.
	/// </summary>
	Transform transform;
	[SerializeField]
	SpriteRenderer spriteBall;
	[SerializeField]
	SpriteRenderer spriteBallFront;
	[SerializeField]
	SpriteRenderer spriteMark;
	[SerializeField]
	SpriteRenderer spriteMarkBack;
	[SerializeField]
	SpriteRenderer spriteLine;
	[SerializeField]
	SpriteRenderer spriteGlow;
	[SerializeField]
	SpriteRenderer spriteGlowFocus;
	[SerializeField]
	CircleCollider2D col;
	[SerializeField]
	CircleCollider2D checkCol;
	[SerializeField]
	Rigidbody2D rigid;

	[SerializeField]
	Animator aniHitBall;
	[SerializeField]
	Animator aniFocusBall;
	[SerializeField]
	Animator aniDestroyBall;
	[SerializeField]
	Animator aniDestroyCoinBall;
	[SerializeField]
	Animator aniDestroyJelly;
	[SerializeField]
	GameObject objBombEffect;
	[SerializeField]
	GameObject objTimeWarnEffect;
	[SerializeField]
	GameObject objDestroyBall;

	/// <summary>
	/// While this is non-null, FixedUpdate re-aims and stretches spriteLine every physics step.
	/// DrawLine sets it; DeleteLine and Init clear it.
	/// </summary>
	private GameObject objLineTarget;

	/// <summary>
	/// ChangeIceBlock stores the colored type here before the piece becomes a Rock. At hp 0 its
	/// integer value picks the ice sprite that shows the trapped color. End means none.
	/// </summary>
	public DataMaster.BallType preBallType;
	/// <summary>
	/// Selects the boss sprite set (bossA, bossB or bossC) for InitBoss and PlayBossDamageEffect.
	/// Init sets it to End.
	/// </summary>
	public DataMaster.BossType bossType;

	/// <summary>
	/// Plays the fruit sound only when the relative velocity has a positive y component and a
	/// magnitude of at least 6. For example, (0, 6) plays, while (0, 5.9) and (0, -8) do not.
	/// SetEnableSE can mute one piece.
	/// </summary>
	void OnCollisionEnter2D (Collision2D collision)
	{
		if (collision.relativeVelocity.y > 0) {
			if (collision.relativeVelocity.magnitude >= 6f) {
				if (isEnableSE) {
					AudioManager.getInstance.PlayFruitSE ();
				}
			}
		}
	}

	/// <summary>
	/// For the five colored kinds, the integer value also indexes the per-color sprite arrays.
	/// Several checks treat values below 5 as colored. Init leaves this field unchanged, so each
	/// Init* method must set it.
	/// </summary>
	private DataMaster.BallType ballType;
	private DataMaster.BombType bombType;
	/// <summary>
	/// Holds the last line length computed in FixedUpdate.
	/// </summary>
	private float dist;
	/// <summary>
	/// SetSortingOrder sets this as 203 plus the index passed in. The default and front bands add
	/// fixed offsets to it.
	/// </summary>
	private int depthBase;
	/// <summary>
	/// MarkBall sets this to index * 3 + 10.
	/// </summary>
	private int focusIndex;

	/// <summary>
	/// Set by InitBall. ChangeBallType reuses it so a recolored ball keeps its draw depth.
	/// </summary>
	[SerializeField]
	int ballNum;
	/// <summary>
	/// The seed variant from 0 to 3, set by InitDrop after clamping.
	/// </summary>
	int dropTypeIndex;
	/// <summary>
	/// InitUFO sets this to its clamped typeIndex cast to BallType, so it names the color at that
	/// index. InitJailBall reads it. Otherwise it is End after Init.
	/// </summary>
	DataMaster.BallType ufoType;
	/// <summary>
	/// Remaining layers, whose meaning depends on the type: cover or web count, rock stage 0 to 2,
	/// boss shield 0 or 1, or jail lock count. Damage subtracts without a floor, so the value can
	/// go negative.
	/// </summary>
	int hp;
	bool isDead;
	bool isMarked;
	bool isItemBomb;

	public int ufoIndex;
	public int jailIndex;
	public bool isSnowBall;
	public bool isIceBall;
	public bool isBatBox;
	public bool isGhostBox;
	public bool isCoverWeb;
	public bool isCoverFrog;
	public bool isReaperBall;
	public bool isDamageTime;
	public bool isEnableSE;
	/// <summary>
	/// The time bomb countdown. BombTimeDiscount lowers it by one per call and stops once it
	/// reaches 0.
	/// </summary>
	public int timeCount;
	public int lockCount;
	public int reaperLockCount;
	public int frogType;
	public int bossDamageLevel;
	/// <summary>
	/// One flag per color slot, where true means the slot is satisfied. Init sets all five to true
	/// and InitReaperBall clears the marked ones. RemoveReaperLock sets them back, and
	/// IsAllCompJail needs every flag true.
	/// </summary>
	public bool[] isJailComp = new bool[5];

	public DataMaster.BallType BallType{
		set{ ballType = value; }
		get{ return ballType; }
	}

	public DataMaster.BombType BombType{
		set{ bombType = value; }
		get{ return bombType; }
	}

	public Sprite SpriteBall{
		get{ return spriteBall.sprite; }
	}

	public int BallNum{
		get{ return ballNum;}
	}

	public int DropTypeIndex{
		get{ return dropTypeIndex; }
	}

	public DataMaster.BallType UFOType{
		get{ return ufoType; }
	}

	public int Hp{
		get{ return hp; }
	}

	public bool IsDead{
		get{ return isDead; }
	}

	public bool IsMarked{
		get{ return isMarked; }
	}

	public bool IsItemBomb{
		get{ return isItemBomb; }
	}

	/// <summary>
	/// Restores the plain look of a colored type by indexing three parallel arrays with the enum's
	/// integer value. For example, Green at value 1 takes element 1 of each array. The glow and the
	/// focus glow share one sprite.
	/// </summary>
	void SelectBallType (DataMaster.BallType type)
	{
		int index = System.Convert.ToInt32 (type);
		ballType = type;
		spriteBall.sprite = ResourceManager.getInstance.ballSprites [index];
		spriteBallFront.sprite = ResourceManager.getInstance.ballFrontSprites [index];
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballGlowSprites [index];
	}

	/// <summary>
	/// Every full Init* method calls this shared reset first. It clears counters, flags, jail
	/// slots, physics state, coroutines, glow, mark, line and effect objects. It leaves sprites,
	/// collider radii, mass, ballType, bombType and dropTypeIndex for the caller to set.
	/// </summary>
	void Init ()
	{
		dist = 0;
		depthBase = 0;
		focusIndex = 0;
		hp = 0;
		timeCount = 0;
		lockCount = 0;
		reaperLockCount = 0;
		frogType = 0;
		ufoIndex = 0;
		jailIndex = 0;
		bossDamageLevel = 0;
		ufoType = DataMaster.BallType.End;
		objLineTarget = null;

		isMarked = false;
		isDead = false;
		isItemBomb = false;
		isSnowBall = false;
		isIceBall = false;
		isReaperBall = false;
		isBatBox = false;
		isGhostBox = false;
		isCoverWeb = false;
		isCoverFrog = false;
		isDamageTime = false;
		isEnableSE = true;

		for (int i = 0; i < isJailComp.Length; i++) {
			isJailComp [i] = true;
		}
			
		preBallType = DataMaster.BallType.End;
		bossType = DataMaster.BossType.End;

		// Removing the constraints and zeroing both velocities clears a FreezeAll left by a web or
		// reaper lock, along with any motion from the piece's previous use.
		rigid.constraints = RigidbodyConstraints2D.None;
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = 0;
		SizeDefault ();

		// Stops pending flash, blink and destroy coroutines before their delayed steps can change
		// the newly reset state.
		StopAllCoroutines ();

		// A forced hide also removes a bomb's glow, which an unforced hide keeps. UnMarkBall then
		// picks the default sorting band, because the glow is now inactive.
		HideGlowEffect (true);
		UnMarkBall ();
		EnableCheckCol ();

		aniDestroyBall.gameObject.SetActive (false);
		aniDestroyCoinBall.gameObject.SetActive (false);
		aniDestroyJelly.gameObject.SetActive (false);

		spriteBall.gameObject.SetActive (true);
		spriteBallFront.gameObject.SetActive (false);
		objBombEffect.SetActive (false);
		objTimeWarnEffect.SetActive (false);
		objTimeWarnEffect.SetActive (false);
		objDestroyBall.SetActive (false);
		spriteBall.color = Color.white;
		rigid.gravityScale = 2f;

		// Restarts the hit animation and resets any scale it left on its object.
		if (aniHitBall) {
			aniHitBall.Play("AniBallAni");
			aniHitBall.gameObject.transform.localScale = Vector2.one;
		}
		
		if (aniFocusBall) {
			aniFocusBall.enabled = false;
			aniFocusBall.gameObject.transform.localScale = Vector2.one;
		}

		// Alpha 0 keeps the focus glow invisible. StopFocusAnimation sets the same value.
		spriteGlowFocus.color = new Color (1, 1, 1, 0);
	}

	/// <summary>
	/// Turns checkCol off for 0.25 s. The enabled test means a second call during that window
	/// starts no extra coroutine.
	/// </summary>
	public void BlockTouchBall ()
	{
		if (checkCol.enabled) {
			StartCoroutine (PlayBornTouchBlock ());
		}
	}

	IEnumerator PlayBornTouchBlock ()
	{
		DisableCheckCol ();
		yield return new WaitForSeconds (0.25f);
		EnableCheckCol ();
	}

	/// <summary>
	/// ballNum also sets draw depth: depthBase = 203 + ballNum, so ball 7 draws its body at 211.
	/// </summary>
	public void InitBall (DataMaster.BallType type, int ballNum)
	{
		Init ();
		SelectBallType (type);		
		// The root scale was reset to 1 by Init. This line sets the sprite child to the standard
		// 0.775.
		SizeDefalut ();

		// The shared setup for ordinary pieces: physical radius 0.4, check radius 0.5 and mass
		// 0.01.
		col.isTrigger = false;
		col.radius = 0.4f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.5f;
		this.ballNum = ballNum;
		SetSortingOrder (ballNum);

		StopAllCoroutines ();
	}

	/// <summary>
	/// Covers the current colored ball. An hp of 2 or more shows the thicker B sprite, while hp 1
	/// shows the A sprite. Types whose value is not below End keep their sprite, and only the glow
	/// changes. Damage later swaps to A while hp stays above 0 and restores the plain ball at 0.
	/// </summary>
	public void AddCover (int hp = 1)
	{
		int index = System.Convert.ToInt32 (ballType);
		this.hp = hp;

		if (index < System.Convert.ToInt32 (DataMaster.BallType.End)) {
			spriteBall.sprite = (hp > 1) ? ResourceManager.getInstance.ballCoversB [index] : ResourceManager.getInstance.ballCoversA [index];
		}

		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballJellyGlowSprite;
		StopAllCoroutines ();
		spriteBallFront.gameObject.SetActive (false);
	}

	/// <summary>
	/// Marks the piece as frog-covered with hp 1. A frogType above 2 is reduced to 2, which selects
	/// the B sprite set. With isDiffuse set, the current body sprite is kept and only the glow
	/// sprites change.
	/// </summary>
	public void AddFrog (int frogType = 1, bool isDiffuse = false)
	{
		if (frogType > 2) {
			frogType = 2;
		}

		isCoverFrog = true;
		int index = System.Convert.ToInt32 (ballType);
		this.frogType = frogType;
		hp = 1;

		if (!isDiffuse) {
			if (index < System.Convert.ToInt32 (DataMaster.BallType.End)) {
				switch (frogType) {
				case 1:
					spriteBall.sprite = ResourceManager.getInstance.ballFrogASprites [index];
					break;
				
				case 2:
					spriteBall.sprite = ResourceManager.getInstance.ballFrogBSprites [index];
					break;

				case 3:
					spriteBall.sprite = ResourceManager.getInstance.ballFrogCSprites [index];
					break;
				}
			}
		}

		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballFrogGlowSprite;
		StopAllCoroutines ();
		spriteBallFront.gameObject.SetActive (false);
	}

	/// <summary>
	/// Frog sprite arrays hold turn frames in blocks of five: index is the rest pose, index + 5 the
	/// first turn frame and index + 10 the second (type A only). For example Green at index 1 with
	/// turn 1 uses slot 11.
	/// </summary>
	public void SetFrogTurn (int turn = 0)
	{
		int index = System.Convert.ToInt32 (ballType);

		if (index < System.Convert.ToInt32 (DataMaster.BallType.End)) {
			// For type A, a turn other than 0 or 1 returns to the rest pose. Type B has one turn
			// frame, so any nonzero turn rests it.
			switch (frogType) {
			case 1:
				if (turn == 0) {
					spriteBall.sprite = ResourceManager.getInstance.ballFrogASprites [index + 5];
				} else if (turn == 1) {
					spriteBall.sprite = ResourceManager.getInstance.ballFrogASprites [index + 10];
				} else {
					spriteBall.sprite = ResourceManager.getInstance.ballFrogASprites [index];
				}
				break;

			case 2:
				if (turn == 0) {
					spriteBall.sprite = ResourceManager.getInstance.ballFrogBSprites [index + 5];
				} else {
					spriteBall.sprite = ResourceManager.getInstance.ballFrogBSprites [index];
				}
				break;

			case 3:
				spriteBall.sprite = ResourceManager.getInstance.ballFrogCSprites [index];
				break;
			}
		}
	}

	/// <summary>
	/// An hp of 1 shows web A, and any other hp shows web B. The web also freezes the body until
	/// Damage brings hp to 0 and calls SetLockPosition(false).
	/// </summary>
	public void AddWeb (int hp = 1)
	{
		isCoverWeb = true;
		int index = System.Convert.ToInt32 (ballType);
		this.hp = hp;

		if (hp == 1) {
			if (index < System.Convert.ToInt32 (DataMaster.BallType.End)) {
				spriteBall.sprite = ResourceManager.getInstance.ballWebASprites [index];
			}
		} else {
			if (index < System.Convert.ToInt32 (DataMaster.BallType.End)) {
				spriteBall.sprite = ResourceManager.getInstance.ballWebBSprites [index];
			}
		}

		StopAllCoroutines ();
		spriteBallFront.gameObject.SetActive (false);
		SetLockPosition (true);
	}

	/// <summary>
	/// Locking also stops every coroutine, so a pending BlockTouchBall no longer re-enables
	/// checkCol. Unlocking clears all constraints, including the FreezeRotation set by the bomb,
	/// boss, link and UFO init methods.
	/// </summary>
	public void SetLockPosition (bool isOn)
	{
		if (isOn) {
			StopAllCoroutines ();
			rigid.constraints = RigidbodyConstraints2D.FreezeAll;
		} else {
			rigid.constraints = RigidbodyConstraints2D.None;
		}
	}

	/// <summary>
	/// The integer value of bombType indexes both bomb sprite arrays. Rotation is frozen and reset
	/// to identity. A sorting index of 133 gives depthBase 336 and a body order of 337.
	/// BlockTouchBall keeps the check collider off for the first 0.25 s.
	/// </summary>
	public void InitBomb (DataMaster.BombType bombType)
	{
		Init ();
		ballType = DataMaster.BallType.Bomb;
		this.bombType = bombType;
		spriteBall.sprite = ResourceManager.getInstance.bombSprites [System.Convert.ToInt32 (bombType)];
		spriteBallFront.sprite = ResourceManager.getInstance.bombFrontSprites [System.Convert.ToInt32 (bombType)];
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.bombGlowSprite;

		isItemBomb = false;

		SizeDefalut ();

		col.isTrigger = false;
		col.radius = 0.4f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.5f;
		rigid.constraints = RigidbodyConstraints2D.FreezeRotation;
		gameObject.transform.localRotation = Quaternion.identity;

		SetSortingOrder (133);
		objBombEffect.SetActive (true);
		BlockTouchBall ();
	}

	/// <summary>
	/// Bosses use 0.7 for both collider radii and 0.7 for the sprite scale; sorting index 100 gives
	/// depthBase 303. A Normal boss with a shield gets hp 1 and a shield front sprite: BombXL uses
	/// slot 0, BombM slot 1 and any other type slot 2. Without a shield (End), hp is 0 and the
	/// front layer holds bossA[1] but stays hidden from Init. Water and Ice bosses take slots 0 and
	/// 1 of bossB or bossC with hp 0.
	/// </summary>
	public void InitBoss (DataMaster.BossType bossType = DataMaster.BossType.Normal, DataMaster.BombType shieldType = DataMaster.BombType.End)
	{
		Init ();
		ballType = DataMaster.BallType.Boss;
		bombType = shieldType;
		this.bossType = bossType;
		SizeBoss ();

		col.isTrigger = false;
		col.radius = 0.7f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.7f;
		rigid.constraints = RigidbodyConstraints2D.FreezeRotation;
		gameObject.transform.localRotation = Quaternion.identity;
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.bossGlowSprite;

		SetSortingOrder (100);
		if (bossType == DataMaster.BossType.Normal) {
			spriteBall.sprite = ResourceManager.getInstance.bossASprites [0];

			if (shieldType != DataMaster.BombType.End) {
				hp = 1;
				if (shieldType == DataMaster.BombType.BombXL) {
					spriteBallFront.sprite = ResourceManager.getInstance.bossShieldSprites [0];
				} else if (shieldType == DataMaster.BombType.BombM) {
					spriteBallFront.sprite = ResourceManager.getInstance.bossShieldSprites [1];
				} else {
					spriteBallFront.sprite = ResourceManager.getInstance.bossShieldSprites [2];
				}
				spriteBallFront.gameObject.SetActive (true);
			} else {
				hp = 0;
				spriteBallFront.sprite = ResourceManager.getInstance.bossASprites [1];
				StopAllCoroutines ();
			}
		} else if (bossType == DataMaster.BossType.Water) {
			hp = 0;
			spriteBall.sprite = ResourceManager.getInstance.bossBSprites [0];
			spriteBallFront.sprite = ResourceManager.getInstance.bossBSprites [1];
			StopAllCoroutines ();
		} else if (bossType == DataMaster.BossType.Ice) {
			hp = 0;
			spriteBall.sprite = ResourceManager.getInstance.bossCSprites [0];
			spriteBallFront.sprite = ResourceManager.getInstance.bossCSprites [1];
			StopAllCoroutines ();
		}
	}
		
	/// <summary>
	/// hp is capped at 2, and the rock stage sprite index equals hp. A typeIndex of 0 or 1 uses
	/// rockSprites, while 2 and above use rock2Sprites. A negative hp matches no case, so the body
	/// keeps the sprite from the previous use.
	/// </summary>
	public void InitRock (int hp = 0, int typeIndex = 0)
	{
		Init ();
		if (hp > 2) {
			hp = 2;
		}

		this.hp = hp;
		ballType = DataMaster.BallType.Rock;
		switch (hp) {
		case 2:
			spriteBall.sprite = (typeIndex <= 1) ? ResourceManager.getInstance.rockSprites [2] : ResourceManager.getInstance.rock2Sprites [2];
			break;

		case 1:	
			spriteBall.sprite = (typeIndex <= 1) ? ResourceManager.getInstance.rockSprites [1] : ResourceManager.getInstance.rock2Sprites [1];
			break;

		case 0:
			spriteBall.sprite = (typeIndex <= 1) ? ResourceManager.getInstance.rockSprites [0] : ResourceManager.getInstance.rock2Sprites [0];
			break;
		}
		spriteGlowFocus.sprite = spriteGlow.sprite = (typeIndex <= 1) ? ResourceManager.getInstance.rockGlowSprite : ResourceManager.getInstance.rock2GlowSprite;
		SizeDefalut ();

		col.isTrigger = false;
		col.radius = 0.4f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.5f;
		SetSortingOrder (100);
	}
		
	/// <summary>
	/// dropTypeNum is capped at 3. Values 1 to 3 take the matching seed sprite, while 0 and
	/// negatives take the first. Seeds are heavier (mass 0.03). The big size adds 0.1 to both
	/// collider radii and scales the sprite to 0.87 instead of 0.67.
	/// </summary>
	public void InitDrop (int dropTypeNum = 0, bool isBigSize = false)
	{
		Init ();	
		if (dropTypeNum > 3) {
			dropTypeNum = 3;
		}

		dropTypeIndex = dropTypeNum;
		hp = 0;
		ballType = DataMaster.BallType.Drop;

		switch (dropTypeNum) {
		case 3:
			spriteBall.sprite = ResourceManager.getInstance.seedBallSprites [3];
			break;
		case 2:
			spriteBall.sprite = ResourceManager.getInstance.seedBallSprites [2];
			break;

		case 1:
			spriteBall.sprite = ResourceManager.getInstance.seedBallSprites [1];
			break;

		default:
			spriteBall.sprite = ResourceManager.getInstance.seedBallSprites [0];
			break;
		}

		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.bombGlowSprite;

		if (isBigSize) {
			SizeBigBall ();
		} else {
			SizeDefalutBall ();
		}
			
		col.isTrigger = false;
		col.radius = isBigSize ? 0.5f : 0.4f;
		rigid.mass = 0.03f;
		checkCol.radius = isBigSize ? 0.6f : 0.5f;
		SetSortingOrder (100);
	}

	/// <summary>
	/// Starts from a full-hp rock and then swaps to snow art. isSnowBall makes Damage step through
	/// snowSprites 1 and then 0 instead of the rock art.
	/// </summary>
	public void InitSnowBall ()
	{
		InitRock (2, 0);
		isSnowBall = true;

		spriteBall.sprite = ResourceManager.getInstance.snowSprites [2];
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballSnowGlowSprite;
	}

	/// <summary>
	/// A typeIndex of 1 marks a bat box and 2 a ghost box. InitRock has already chosen rockSprites
	/// or rock2Sprites to match, and at hp 0, slot 3 of that same array replaces the plain
	/// broken-rock sprite.
	/// </summary>
	public void InitBatBoxBall (int hp = 2, int typeIndex = 0)
	{
		InitRock (hp, typeIndex);
		isBatBox = (typeIndex == 1);
		isGhostBox = (typeIndex == 2);

		if (hp == 0) {
			if (isBatBox) {
				spriteBall.sprite = ResourceManager.getInstance.rockSprites [3];
			}

			if (isGhostBox) {
				spriteBall.sprite = ResourceManager.getInstance.rock2Sprites [3];
			}
		}
	}

	/// <summary>
	/// Scales the whole object by 25% per step: step 2 gives 1.5, and step 0 gives 1. A call with
	/// no argument binds to the parameterless SizeUp overload, not to this one.
	/// </summary>
	public void SizeUp (int step = 0)
	{
		gameObject.transform.localScale = Vector3.one * (1.0f + (0.25f * step));
	}

	public void SizeDefault ()
	{
		gameObject.transform.localScale = Vector3.one;
	}

	public void InitLink ()
	{
		Init ();

		ballType = DataMaster.BallType.Link;
		spriteBall.sprite = ResourceManager.getInstance.ballLinkSprite;
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.bombGlowSprite;
		
		SizeDefalut ();

		col.isTrigger = false;
		col.radius = 0.4f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.5f;
		rigid.constraints = RigidbodyConstraints2D.FreezeRotation;
		SetSortingOrder (100);
	}

	/// <summary>
	/// typeIndex is clamped into the bounds of the UFO sprite array. The sorting index grows by 5
	/// per type: typeIndex 2 gives 100 + 15 = 115, so depthBase is 318 and the body order is 319.
	/// </summary>
	public void InitUFO (int typeIndex = 0, int hp = 0, int ufoIndex = 0)
	{
		Init ();
		this.hp = hp;
		this.ufoIndex = ufoIndex;
		if (typeIndex >= ResourceManager.getInstance.ballUFOSprites.Length) {
			typeIndex = ResourceManager.getInstance.ballUFOSprites.Length - 1;
		}

		if (typeIndex < 0) {
			typeIndex = 0;
		}

		ufoType = (DataMaster.BallType)typeIndex;
		ballType = DataMaster.BallType.UFO;
		spriteBall.sprite = ResourceManager.getInstance.ballUFOSprites [typeIndex];
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballUFOGlowSprite;
		
		SizeDefalut ();

		col.isTrigger = false;
		col.radius = 0.4f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.5f;
		rigid.constraints = RigidbodyConstraints2D.FreezeRotation;
		gameObject.transform.localRotation = Quaternion.identity;

		SetSortingOrder (100 + 5 * (typeIndex + 1));
	}

	/// <summary>
	/// Item bomb: an XL bomb flagged as an item.
	/// </summary>
	public void InitBombItem()
	{
		InitBomb (DataMaster.BombType.BombXL);
		isItemBomb = true;
		spriteBall.sprite = ResourceManager.getInstance.bombSprites [System.Convert.ToInt32 (DataMaster.BombType.BombXL)];
	}

	/// <summary>
	/// Mirrors InitBombItem with the M bomb, but leaves isItemBomb false.
	/// </summary>
	public void InitBombMItem()
	{
		InitBomb (DataMaster.BombType.BombM);
		isItemBomb = false;
		spriteBall.sprite = ResourceManager.getInstance.bombSprites [System.Convert.ToInt32 (DataMaster.BombType.BombM)];
	}

	/// <summary>
	/// This method does not call Init, so it builds on the current state. It freezes the body and
	/// stores reaperIndex in jailIndex. For each of the first five slots, isJailComp becomes the
	/// inverse of isMarked, so each marked slot waits for RemoveReaperLock. If either array is
	/// shorter than five, the slots are left unchanged.
	/// </summary>
	public void InitReaperBall (bool[] isMarked, int reaperLockCount = 1, int reaperIndex = 0, int ufoIndex = 0)
	{
		this.ufoIndex = ufoIndex;
		this.jailIndex = reaperIndex;
		gameObject.transform.localRotation = Quaternion.identity;
		SetLockPosition (true);
		isReaperBall = true;
		spriteBall.sprite = ResourceManager.getInstance.reaperBallSprite;
		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballReaperGlowSprite;
		if ((isJailComp.Length >= 5) && (isMarked.Length >= 5)) {
			for (int c = 0; c < 5; c++) {
				isJailComp [c] = !isMarked [c];
			}
		}
	
		this.reaperLockCount = reaperLockCount;
	}

	/// <summary>
	/// An hp below 1 becomes 3, and hp and lockCount start equal. The lock sprite changes only when
	/// ufoType is below 5, which holds after InitUFO; after a plain Init, ufoType is End and the
	/// sprite stays.
	/// </summary>
	public void InitJailBall (int hp)
	{
		if (hp < 1) {
			hp = 3;
		}

		if (((int)ufoType) < 5) {
			spriteBall.sprite = ResourceManager.getInstance.ballLockBallSprites [System.Convert.ToInt32 (ufoType)];
		}

		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.ballJailGlowSprite;

		lockCount = hp;
		this.hp = hp;
	}

	/// <summary>
	/// Like the reaper and jail setups, this builds on the current state without Init. Only a
	/// typeIndex below End changes the sprites. hp 1 keeps the front layer shown through
	/// UnMarkBall.
	/// </summary>
	public void InitTimeBombBall (int typeIndex, int timeCount)
	{
		this.timeCount = timeCount;
		if (typeIndex < System.Convert.ToInt32 (DataMaster.BallType.End)) {
			spriteBall.sprite = ResourceManager.getInstance.timeBombSprites [typeIndex];
			spriteBallFront.sprite = ResourceManager.getInstance.timeBombFrontSprites [typeIndex];
		}

		spriteGlowFocus.sprite = spriteGlow.sprite = ResourceManager.getInstance.timeBombGlowSprite;
		hp = 1;
	}

	void Awake ()
	{
		transform = GetComponent<Transform> ();
	}

	/// <summary>
	/// LookAt turns the line's parent toward the target. The sprite's x scale is then set to the
	/// distance, and it is shifted half that distance along local z. For a target 3 units away,
	/// that gives scale (3, 0.8, 1) at local z 1.5.
	/// </summary>
	void FixedUpdate ()
	{
		if (objLineTarget) {
			spriteLine.transform.parent.LookAt (objLineTarget.transform);
			dist = Vector3.Distance (gameObject.transform.position, objLineTarget.transform.position);
			spriteLine.transform.localScale = new Vector3 (dist * 1.0f, 0.8f, 1f);
			spriteLine.transform.localPosition = new Vector3 (0, 0, dist * 0.5f);
		}
	}

	/// <summary>
	/// Subtracts first, then redraws by type. A colored ball with hp above 0 shows its thin layer
	/// (web A if webbed, cover A otherwise). At hp 0 or below, it loses its frog and web flags,
	/// gets the plain sprite back and is unlocked. Bosses hide their front layer, UFOs flash their
	/// glow, and drops and links only lose hp.
	/// </summary>
	public void Damage (int damage = 1)
	{
		hp -= damage;

		switch (ballType) {
		case DataMaster.BallType.Yellow:
		case DataMaster.BallType.Green:
		case DataMaster.BallType.Blue:
		case DataMaster.BallType.Puple:
		case DataMaster.BallType.White:
			if (hp > 0) {
				if (isCoverWeb) {
					spriteBall.sprite = ResourceManager.getInstance.ballWebASprites [System.Convert.ToInt32 (ballType)];
				} else {
					spriteBall.sprite = ResourceManager.getInstance.ballCoversA [System.Convert.ToInt32 (ballType)];
				}

			} else {
				isCoverFrog = false;
				isCoverWeb = false;
				SelectBallType (ballType);
				spriteBallFront.gameObject.SetActive (false);
				SetLockPosition (false);
			}
			break;

		case DataMaster.BallType.Boss:
			spriteBallFront.gameObject.SetActive (false);
			break;

		case DataMaster.BallType.Rock:
			// Rock art follows the new hp. For example, an ice block at hp 2 hit once shows
			// iceSprites[5]; a second hit reaches 0 and shows the trapped color from preBallType.
			// An hp below 0 matches no case.
			switch (hp) {
			case 2:
				if (isSnowBall) {
					spriteBall.sprite = ResourceManager.getInstance.snowSprites [2];
				} else if (isIceBall) {
					spriteBall.sprite = ResourceManager.getInstance.iceSprites [6];
				} else if (isGhostBox) {
					spriteBall.sprite = ResourceManager.getInstance.rock2Sprites [2];
				} else {
					spriteBall.sprite = ResourceManager.getInstance.rockSprites [2];
				}
				break;

			case 1:
				if (isSnowBall) {
					spriteBall.sprite = ResourceManager.getInstance.snowSprites [1];
				} else if (isIceBall) {
					spriteBall.sprite = ResourceManager.getInstance.iceSprites [5];
				} else if (isGhostBox) {
					spriteBall.sprite = ResourceManager.getInstance.rock2Sprites [1];
				} else {
					spriteBall.sprite = ResourceManager.getInstance.rockSprites [1];
				}
				break;

			case 0:
				if (isSnowBall) {
					spriteBall.sprite = ResourceManager.getInstance.snowSprites [0];
				} else if (isIceBall) {
					if (System.Convert.ToInt32 (preBallType) < ResourceManager.getInstance.iceSprites.Length) {
						spriteBall.sprite = ResourceManager.getInstance.iceSprites [(System.Convert.ToInt32 (preBallType))];
					}
				} else if (isBatBox) {
					spriteBall.sprite = ResourceManager.getInstance.rockSprites [3];
				} else if (isGhostBox) {
					spriteBall.sprite = ResourceManager.getInstance.rock2Sprites [3];
				} else {
					spriteBall.sprite = ResourceManager.getInstance.rockSprites [0];
				}
				break;
			}
			break;

		case DataMaster.BallType.Drop:
			break;
		
		case DataMaster.BallType.UFO:
			PlayHitAnimation ();
			StartCoroutine (PlayUFOEffect ());
			break;

		case DataMaster.BallType.Link:
			break;
		}
	}

	/// <summary>
	/// lockCount only decreases while it is above 3, and hp is then capped at lockCount. With
	/// lockCount 5 and hp 5, one call gives 4 and 4. At 3 or below, nothing changes unless hp is
	/// above lockCount.
	/// </summary>
	public void DamageLockCount ()
	{
		if (lockCount > 3) {
			lockCount--;
		}

		if (hp > lockCount) {
			hp = lockCount;
		}
	}

	/// <summary>
	/// A 0.1 s glow flash. The unforced hide also returns an unmarked piece to the default band.
	/// </summary>
	IEnumerator PlayUFOEffect ()
	{
		ShowGlowEffect ();
		yield return new WaitForSeconds (0.1f);
		HideGlowEffect ();
	}

	public void ShowJellyEffect ()
	{
		StartCoroutine (PlayJellyEffect ());
	}

	IEnumerator PlayJellyEffect ()
	{
		aniDestroyJelly.gameObject.SetActive (true);
		aniDestroyJelly.Play ("Jelly Effect");
		yield return new WaitForSeconds (0.25f);
		aniDestroyJelly.gameObject.SetActive (false);
	}

	/// <summary>
	/// Every layer order derives from depthBase, so pieces with a higher index draw over lower ones
	/// within the same band.
	/// </summary>
	void SetSortingOrder (int ballIndex)
	{
		depthBase = 203 + ballIndex;
		SetSortingOrderDefault ();
	}

	/// <summary>
	/// The layer stack within a band is glow at base, body at +1, front at +2, mark back at +102
	/// and line at +203, while the mark uses a fixed 600. For base 303, that gives 303, 304, 305,
	/// 405 and 506.
	/// </summary>
	void SetSortingOrderDefault ()
	{
		spriteBall.sortingOrder = depthBase + 1;
		spriteBallFront.sortingOrder = depthBase + 2;
		spriteGlow.sortingOrder = depthBase;
		spriteLine.sortingOrder = depthBase + 203;
		spriteMark.sortingOrder = 600;
		spriteMarkBack.sortingOrder = depthBase + 102;
	}

	/// <summary>
	/// Adds 320 to every default-band order, so a piece with its glow showing draws above
	/// default-band pieces. The mark is fixed at 700.
	/// </summary>
	void SetSortingOrderFront ()
	{
		spriteBall.sortingOrder = 320 + depthBase + 1;
		spriteBallFront.sortingOrder = 320 + depthBase + 2;
		spriteGlow.sortingOrder = 320 + depthBase;
		spriteLine.sortingOrder = 320 + depthBase + 203;
		spriteMark.sortingOrder = 700;
		spriteMarkBack.sortingOrder = 320 + depthBase + 102;
	}

	/// <summary>
	/// This band starts at 640 and ignores depthBase. The index passed in separates pieces from one
	/// another, and the mark is fixed at 1000.
	/// </summary>
	void SetSortingOrderFocus (int index)
	{
		spriteBall.sortingOrder = 640 + index + 1;
		spriteBallFront.sortingOrder = 640 + index + 2;
		spriteGlow.sortingOrder = 640 + index;
		spriteLine.sortingOrder = 640 + index + 203;
		spriteMark.sortingOrder = 1000;
		spriteMarkBack.sortingOrder = 640 + index + 102;
	}

	public void Dead ()
	{
		isDead = true;
	}

	public void CancelDead ()
	{
		isDead = false;
	}

	/// <summary>
	/// Runs only for an active object, since a coroutine cannot start on an inactive one. Other
	/// coroutines are stopped first so none of them changes the object during the 0.5 s before it
	/// is handed back.
	/// </summary>
	public void DestroyBall ()
	{
		if (gameObject.activeSelf) {
			StopAllCoroutines ();
			StartCoroutine (PlayDestroyBall ());
		}
	}

	IEnumerator PlayDestroyBall ()
	{
		spriteBall.gameObject.SetActive (false);		
		objDestroyBall.SetActive (true);		
		yield return new WaitForSeconds (0.5f);
		GameMaster.getInstance.ReturnBall (this);
	}

	/// <summary>
	/// Same flow as DestroyBall, but with the coin animation and a 0.33 s wait.
	/// </summary>
	public void DestroyCoinBall ()
	{
		if (gameObject.activeSelf) {
			StopAllCoroutines ();
			StartCoroutine (PlayDestroyCoinBall ());
		}
	}

	IEnumerator PlayDestroyCoinBall ()
	{
		spriteBall.gameObject.SetActive (false);
		aniDestroyCoinBall.gameObject.SetActive (true);	
		aniDestroyCoinBall.Play ("DestroyCoinBall Event");
		yield return new WaitForSeconds (0.33f);
		GameMaster.getInstance.ReturnBall (this);
	}

	/// <summary>
	/// An index of 0 gives focusIndex 10 and a body order of 651. An index of 2 gives 16 and 657,
	/// so each later index draws 3 orders higher.
	/// </summary>
	public void MarkBall (int index)
	{
		focusIndex = (index * 3) + 10;
		SetSortingOrderFocus (focusIndex);
		isMarked = true;
		spriteMark.gameObject.SetActive (true);
		spriteMark.enabled = true;
		spriteMarkBack.enabled = true;
		spriteBallFront.gameObject.SetActive (false);
    }

	/// <summary>
	/// Picks the front band while the glow is active and the default band otherwise, then removes
	/// the mark and line. The front layer is hidden only when hp is below 1, so pieces with hp left
	/// keep it as set.
	/// </summary>
	public void UnMarkBall ()
	{
		if (spriteGlow.gameObject.activeSelf) {
			SetSortingOrderFront ();
		} else {
			SetSortingOrderDefault ();
		}

		isMarked = false;
		spriteMark.gameObject.SetActive (false);
		DeleteLine ();

		if (hp < 1) {
			spriteBallFront.gameObject.SetActive (false);
		}
	}

	public void DrawLine (GameObject objTarget)
	{
		objLineTarget = objTarget;
		spriteLine.gameObject.SetActive (true);
	}

	public void DeleteLine ()
	{
		objLineTarget = null;
		spriteLine.gameObject.SetActive (false);
	}

	/// <summary>
	/// Does nothing if the glow is already active or the piece is a bomb, and drops glow only at hp
	/// 2 or more. An unmarked piece moves to focus band 0, while a marked piece keeps its own focus
	/// order. With isFocus, the focus animation plays instead of the static glow.
	/// </summary>
	public void ShowGlowEffect (bool isFocus = false)
	{
		if (!spriteGlow.gameObject.activeSelf) {
			if (ballType != DataMaster.BallType.Bomb) {
				if (ballType == DataMaster.BallType.Drop && hp < 2) {
					return;
				}

				if (!isMarked) {
					SetSortingOrderFocus (0);
				}
				
				if (isFocus) {
					spriteGlow.gameObject.SetActive (false);
					PlayFocusAnimation ();
				} else {
					StopFocusAnimation ();
					spriteGlow.gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// A bomb's glow stays unless isForce is set; ShowBombFireMark drives that same glow object.
	/// Unmarked pieces return to the default band. The focus animation is stopped and the mark
	/// hidden if either is active.
	/// </summary>
	public void HideGlowEffect (bool isForce = false)
	{
		if (spriteGlow.gameObject.activeSelf) {
			if (isForce || (ballType != DataMaster.BallType.Bomb)) {
				if (!isMarked) {
					SetSortingOrderDefault ();
				}
				spriteGlow.gameObject.SetActive (false);
			}
		}

		if (aniFocusBall.isActiveAndEnabled) {
			if (!isMarked) {
				SetSortingOrderDefault ();
			}
			StopFocusAnimation ();
		}

		if (spriteMark.gameObject.activeSelf) {
			spriteMark.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Activates the mark object with both mark renderers disabled. HideBombArea's unforced hide
	/// deactivates it again.
	/// </summary>
	public void ShowBombArea ()
	{
		if (ballType != DataMaster.BallType.Bomb) {
			ShowGlowEffect ();
			spriteMark.gameObject.SetActive (true);
			spriteMark.enabled = false;
			spriteMarkBack.enabled = false;
		}
	}

	public void SetForceFocusSorting()
	{
		SetSortingOrderFocus(0);
	}

	public void SetForceDefaultSorting()
	{
		SetSortingOrderDefault();
	}

	public void HideBombArea ()
	{
		HideGlowEffect (false);
	}

	/// <summary>
	/// Restarts from time 0 on layer 0 even if the animation is already playing.
	/// </summary>
	public void PlayHitAnimation ()
	{
		if (aniHitBall.gameObject.activeSelf) {
			aniHitBall.Play ("AniBallAni", 0, 0);
		}
	}

	public void PlayFocusAnimation ()
	{
		if (aniFocusBall.gameObject.activeSelf) {
			StopFocusAnimation ();
			aniFocusBall.enabled = true;
			aniFocusBall.Play ("FocusBall", 0, 0);
		}
	}

	/// <summary>
	/// A disabled Animator stops updating, so the scale and the focus-glow alpha are reset by hand.
	/// </summary>
	public void StopFocusAnimation ()
	{
		if (aniFocusBall.gameObject.activeSelf) {
			aniFocusBall.enabled = false;
			aniFocusBall.gameObject.transform.localScale = Vector2.one;
			spriteGlowFocus.color = new Color (1, 1, 1, 0);
		}
	}

	/// <summary>
	/// Scales only the sprite child to 10% over the default 0.775, which is about 0.8525.
	/// </summary>
	public void SizeUp ()
	{
		PlayHitAnimation ();
		spriteBall.transform.localScale = (Vector2.one * 0.775f * 1.1f); 
	}

	/// <summary>
	/// Sprite child scales are 0.775 normal, 0.67 or 0.87 for seed drops and 0.7 for bosses. None
	/// of these touch the root transform.
	/// </summary>
	public void SizeDefalut ()
	{
		spriteBall.transform.localScale = Vector2.one * 0.775f;
	}

	public void SizeDefalutBall ()
	{
		spriteBall.transform.localScale = Vector2.one * 0.67f;
	}

	public void SizeBigBall ()
	{
		spriteBall.transform.localScale = Vector2.one * 0.87f;
	}

	public void SizeBoss ()
	{
		spriteBall.transform.localScale = Vector2.one * 0.7f;
	}

	public void EnableCheckCol ()
	{
		checkCol.enabled = true;	
	}

	public void DisableCheckCol ()
	{
		checkCol.enabled = false;
	}

	/// <summary>
	/// Sets the glow object directly, without ShowGlowEffect's bomb check or any sorting change.
	/// </summary>
	public void ShowBombFireMark ()
	{
		spriteGlow.gameObject.SetActive (true);
	}

	public void HideBombFireMark ()
	{
		spriteGlow.gameObject.SetActive (false);
	}

	/// <summary>
	/// Every 2 s, shows the front layer with a 1 in 5 chance, because the integer Random.Range(1,
	/// 6) returns 1 to 5. The loop ends once the object is inactive.
	/// </summary>
	IEnumerator PlayBlinkEye ()
	{
		WaitForSeconds delay = new WaitForSeconds (2f);

		while (gameObject.activeSelf) {
			spriteBallFront.gameObject.SetActive ((UnityEngine.Random.Range (1, 6) == 1));
			yield return delay;
		}
	}

	public bool IsClosedEye ()
	{
		return spriteBallFront.gameObject.activeSelf;
	}

	public void BlinkEye ()
	{
		spriteBallFront.gameObject.SetActive(!spriteBallFront.gameObject.activeSelf);
	}

	public void ShowBossDamageEffect ()
	{
		if (!gameObject.activeSelf) {
			return;
		}

		StartCoroutine (PlayBossDamageEffect ());
	}

	/// <summary>
	/// Shows a hurt sprite for 0.5 s and then restores the face. For Water and Ice, a
	/// bossDamageLevel of 1 uses slot 4 then slot 3; otherwise it uses slot 2 then slots 0 and 1.
	/// isDamageTime stays true meanwhile, so ChangeBossFace leaves the sprites alone.
	/// </summary>
	IEnumerator PlayBossDamageEffect ()
	{
		PlayHitAnimation ();
		switch (bossType) {
		case DataMaster.BossType.Normal:
			spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossASprites [2];
			yield return new WaitForSeconds (0.5f);
			spriteBall.sprite = ResourceManager.getInstance.bossASprites [0];
			spriteBallFront.sprite = ResourceManager.getInstance.bossASprites [1];
			break;

		case DataMaster.BossType.Water:
			isDamageTime = true;
			if(bossDamageLevel == 1){
				spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossBSprites [4];
			}else{
				spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossBSprites [2];
			}
			yield return new WaitForSeconds (0.5f);
			isDamageTime = false;
			if(bossDamageLevel == 1){
				spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossBSprites [3];
			}else{
				spriteBall.sprite = ResourceManager.getInstance.bossBSprites [0];
				spriteBallFront.sprite = ResourceManager.getInstance.bossBSprites [1];
			}
			break;

		case DataMaster.BossType.Ice:
			isDamageTime = true;
			if(bossDamageLevel == 1){
				spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossCSprites[4];
			}else{
				spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossCSprites[2];
			}
			yield return new WaitForSeconds (0.5f);
			isDamageTime = false;
			if(bossDamageLevel == 1){
				spriteBall.sprite = spriteBallFront.sprite = ResourceManager.getInstance.bossCSprites [3];
			}else{
				spriteBall.sprite = ResourceManager.getInstance.bossCSprites [0];
				spriteBallFront.sprite = ResourceManager.getInstance.bossCSprites [1];
			}
			break;
		}
	}

	/// <summary>
	/// Only Water and Ice respond, and the check uses the passed bossType rather than the field.
	/// The level is stored even during a damage flash, so the end of the flash picks the matching
	/// face.
	/// </summary>
	public void ChangeBossFace(bool isReadyToAttack, DataMaster.BossType bossType)
	{
		if (bossType != DataMaster.BossType.Ice && bossType != DataMaster.BossType.Water) {
			return;
		}

		bossDamageLevel = isReadyToAttack ? 1 : 0;

		if (!isDamageTime) {
			if (bossType == DataMaster.BossType.Ice) {
				spriteBall.sprite = isReadyToAttack ? ResourceManager.getInstance.bossCSprites [3] : ResourceManager.getInstance.bossCSprites [0];
				spriteBallFront.sprite = isReadyToAttack ? ResourceManager.getInstance.bossCSprites [3] : ResourceManager.getInstance.bossCSprites [1];
			} else if (bossType == DataMaster.BossType.Water) {
				spriteBall.sprite = isReadyToAttack ? ResourceManager.getInstance.bossBSprites [3] : ResourceManager.getInstance.bossBSprites [0];
				spriteBallFront.sprite = isReadyToAttack ? ResourceManager.getInstance.bossBSprites [3] : ResourceManager.getInstance.bossBSprites [1];
			}
		}
	}

	/// <summary>
	/// isCoverBall is computed before the re-init, because InitBall resets hp. A covered colored
	/// ball keeps a single cover (hp 1) in its new color. Other types are rebuilt with default
	/// arguments, so Bomb always becomes BombXL.
	/// </summary>
	public void ChangeBallType (DataMaster.BallType type)
	{
		bool isCoverBall = ((int)ballType < 5) && (hp > 0);
		switch (type) {
		case DataMaster.BallType.Yellow:
		case DataMaster.BallType.Green:
		case DataMaster.BallType.Blue:
		case DataMaster.BallType.Puple:
		case DataMaster.BallType.White:
			InitBall (type, ballNum);
			if (isCoverBall) {
				AddCover ();
			}
			break;

		case DataMaster.BallType.Bomb:
			InitBomb (DataMaster.BombType.BombXL);
			break;

		case DataMaster.BallType.Boss:
			InitBoss ();
			break;

		case DataMaster.BallType.Rock:
			InitRock ();
			break;

		case DataMaster.BallType.Drop:
			InitDrop ();
			break;

		case DataMaster.BallType.Link:
			InitLink ();
			break;

		case DataMaster.BallType.UFO:
			InitUFO ();
			break;
		}
	}

	/// <summary>
	/// Other item types are ignored.
	/// </summary>
	public void ChangeBallType(DataMaster.ItemType type)
	{
		if (type == DataMaster.ItemType.Bomb) {
			InitBombItem ();
		} else if (type == DataMaster.ItemType.BombM) {
			InitBombMItem ();
		}
	}

	public void ChangeBallType(DataMaster.BombType type)
	{
		// End and any value past it are ignored.
		if (type < DataMaster.BombType.End) {
			InitBomb (type);
		}
	}

	/// <summary>
	/// hp is clamped to the range 0 to 2. The colored type is saved before ballType becomes Rock,
	/// so hp 0 can show the trapped color. Because Init is not called, glow, mark and physics setup
	/// are reset here by hand.
	/// </summary>
	public void ChangeIceBlock (int hp = 0, bool isDiffuse = false)
	{
		if (hp > 2) {
			hp = 2;
		} else if (hp < 0) {
			hp = 0;
		}

		if ((int)ballType < 5) {
			preBallType = ballType;
		}

		StopAllCoroutines ();
		HideGlowEffect (true);
		UnMarkBall ();

		this.hp = hp;
		ballType = DataMaster.BallType.Rock;
		SizeDefalut ();

		col.isTrigger = false;
		col.radius = 0.4f;
		rigid.mass = 0.01f;
		checkCol.radius = 0.5f;
		SetSortingOrder (100);

		isIceBall = true;
		if (hp == 0) {
			if (System.Convert.ToInt32 (preBallType) < ResourceManager.getInstance.iceSprites.Length) {
				spriteBall.sprite = ResourceManager.getInstance.iceSprites [(System.Convert.ToInt32 (preBallType))];
			}
		} else if (hp == 1) {
			spriteBall.sprite = ResourceManager.getInstance.iceSprites [5];
		} else {
			spriteBall.sprite = ResourceManager.getInstance.iceSprites [6];
		}
		spriteGlow.sprite = ResourceManager.getInstance.iceGlowSprite;
	}

	public bool IsAllCompJail ()
	{
		for (int i = 0; i < isJailComp.Length; i++) {
			if (isJailComp [i] == false) {
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// The integer value of matchType selects the slot. Values at or beyond the array length are
	/// ignored.
	/// </summary>
	public void RemoveReaperLock (DataMaster.BallType matchType)
	{
		if (isJailComp.Length > (System.Convert.ToInt32 (matchType)))
			isJailComp [(int)matchType] = true;
	}

	/// <summary>
	/// Returns early at 0 or below. The warning turns on once the count reaches 2 or less: 4 to 3
	/// shows no warning, while 3 to 2 does.
	/// </summary>
	public void BombTimeDiscount()
	{
		if (timeCount <= 0) {
			return;
		}

		timeCount--;
		if (timeCount <= 2) {
			objTimeWarnEffect.SetActive (true);
		}
	}

	public void SetEnableSE(bool isOn)
	{
		isEnableSE = isOn;
	}
}
