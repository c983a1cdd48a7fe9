/*
 * Runs a touch-driven first-person player: Update refreshes input through FPSControl and FPSTouch,
 * then moves, turns and fires, while FixedUpdate applies movement and gravity. InitPlayerState
 * collects weapons and consumables from the mounted objects and sets currentWeapon before its
 * first hand switch, since SetCurrent calls UnHold on it. Hand changes go through SetHandType,
 * which remembers two earlier hands so a consumable can give control back. OnGUI draws a crosshair
 * whose gap widens while isFiring is set.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
public class FPSController : MonoBehaviour
{
	[SerializeField] public FPSMotor    FPSControl = new FPSMotor();
	public FPSMounted FPSMounted = new FPSMounted();
    public FPSTouch FPSTouch = new FPSTouch();

	public AnimController animController;
	public Transform PlayerCam;
	public Transform WeaponRoot;
	public Transform weaponList;
    [NonSerialized] public float SensitivityNormal;
    [NonSerialized] public float SensitivitySniper;
	public float Sensitivity = 2.0f;
	public float moveSpeed;
	private Vector3 moveDirection = Vector3.zero;
	private float jumpSpeed = 4.0f;
	private float gravity = 8.0f;
	private float sensitivityX = 2000f;
	private float sensitivityY = 900f;
	private float minimumY = -60f;
    private float maximumY = 60f;
    private CharacterController controller;
	private float rotationX = 0.0f;
	private float rotationY = 0.0f;
	private float originalRotation;
	private Transform myTransform;
	/// <summary>
	/// Slots 0, 1, 2 are primary, secondary, melee as used by SetCurrent; consumes slot 0 serves
	/// Bomb and slot 1 Medical.
	/// </summary>
	private Weapon[] weapons = new Weapon[3];
	private Consume[] consumes = new Consume[2];
	/// <summary>
	/// Per-frame look deltas set in RotatePlayer; DelayEffect reads them to offset its object.
	/// </summary>
	[NonSerialized] public float InputX;
	[NonSerialized] public float InputY;
	public Weapon currentWeapon = null;
	public Consume currentConsume = null;
	public LayerMask collisionLayers = -1;
	private bool isFiring = false;
	public bool reload = false;
	public Transform kickGO1;
	public Transform kickGO2;
	public Texture2D crosshairFirstModeHorizontal;
	public Texture2D crosshairFirstModeVertical;
	private float baseInaccuracy;
	private float maximumInaccuracy;
    private float adjustMaxCrosshairSize = 6;
	public float triggerTime = 0.05f;

	public WeaponType weaponType = WeaponType.Gun;
	public enum WeaponType
	{
		Melee,
		Gun
	}

	/// <summary>
	/// Hand history, newest last: handType is the current hand, lastHandType the previous one and
	/// lastHasdTypeCache the one before that.
	/// </summary>
	public HandType lastHasdTypeCache = HandType.Primary;
	public HandType lastHandType = HandType.Primary;
	public HandType handType = HandType.Primary;

	public enum HandType
	{
		Primary,
		Secondary,
		Melee,
		Bomb,
		Medical,
		Empty
	}

	public Material playerSkin;
	public SkinnedMeshRenderer skinMeshRenderer;

	public Weapon[] Weapons { get { return weapons; }}

    public void InitPlayerState()
    {
		if (FPSMounted.primary)
		{
			weapons[0] = FPSMounted.primary.GetComponent<Weapon>();
		}
		if (FPSMounted.secondary)
		{
			weapons[1] = FPSMounted.secondary.GetComponent<Weapon>();
		}
		if(FPSMounted.melee)
		{
			weapons[2] = FPSMounted.melee.GetComponent<Weapon>();
		}
		if (FPSMounted.consume[0])
		{
			consumes [0] = FPSMounted.consume[0].GetComponent<Consume>();
		}
		if (FPSMounted.consume[1])
		{
			consumes[1] = FPSMounted.consume[1].GetComponent<Consume> ();
		}

		// Start mode keeps melee as currentWeapon with empty hands; otherwise, if nothing is held
		// yet, the first filled slot in primary, secondary, melee order is taken.
		if (DataManager.Instance.startMode)
		{
			if (currentWeapon == null)
			{
				currentWeapon = weapons[2];
			}
			SetHandType (HandType.Empty);
		}
		else
		{
			if (currentWeapon == null)
			{
				if(weapons[0] != null) {
					currentWeapon = weapons[0];
					SetHandType (HandType.Primary);
				}
				else if(weapons[1] != null) {
					currentWeapon = weapons[1];
					SetHandType (HandType.Secondary);
				}
				else if(weapons[2] != null) {
					currentWeapon = weapons[2];
					SetHandType (HandType.Melee);
				}
			}
		}

		// MY UserDefault 강제 스왑
		if (gameObject.GetPhotonView().isMine) {
			// Reached only for the locally owned view, and only outside start mode, so other
			// players' copies send no swap info here.
			if (DataManager.Instance.startMode) {
				return;
			}
			// 마운트 정보
			UserMountInfo gameMount = DataManager.Instance.gameMountInfo;

            // 우선순위 1. 주무기, 2. 보조무기
            if (gameMount.primary != 0) {
                GameManager.Instance.UpdateSwapGunInfo (DataManager.Instance.gameMountInfo.primary);
            } else {
                if (gameMount.secondary != 0) {
                    GameManager.Instance.UpdateSwapGunInfo (DataManager.Instance.gameMountInfo.secondary);
                }
            }

			if (gameMount.melee != 0) {
                GameManager.Instance.UpdateSwapMeleeInfo (DataManager.Instance.gameMountInfo.melee);
            }
        }
    }

	/// <summary>
	/// Example: with Secondary held and Primary before it, switching to Bomb leaves handType Bomb,
	/// lastHandType Secondary and lastHasdTypeCache Primary.
	/// </summary>
	public void SetHandType(HandType type)
	{
		lastHasdTypeCache = lastHandType;
		lastHandType = handType;
		handType = type;
		SetCurrent();
	}

	/// <summary>
	/// Undoes one SetHandType step: continuing the example above, handType returns to Secondary and
	/// lastHandType to Primary, while lastHasdTypeCache keeps its value.
	/// </summary>
	public void SetHandType(Consume hideType)
	{
		hideType.UnHold ();

		handType = lastHandType;
		lastHandType = lastHasdTypeCache;

		SetCurrent ();
	}

	/// <summary>
	/// A running reload is cancelled first; stopping the coroutine skips its refill, and sampling
	/// the rewound clip returns the weapon to its start pose.
	/// </summary>
	private void SetCurrent()
	{
		if(reload)
		{
			StopCoroutine("Reload");

			currentWeapon.anim["Reload"].time = 0.0f;
			currentWeapon.anim.Sample();

			FPSTouch.WindowReloadBtnPressed = false;
			reload = false;
		}

		// Bomb and Medical put the weapon away but leave currentWeapon set, so the next switch
		// calls UnHold on it again; the consumable is held and used at once.
		switch (handType) {
		case HandType.Primary:
			currentWeapon.UnHold ();
			currentWeapon = weapons [0];
			currentWeapon.Hold ();
			break;

		case HandType.Secondary:
			currentWeapon.UnHold ();
			currentWeapon = weapons [1];
			currentWeapon.Hold ();
			break;

		case HandType.Melee:
			currentWeapon.UnHold ();
			currentWeapon = weapons [2];
			currentWeapon.Hold ();
			break;

		case HandType.Bomb:
			currentWeapon.UnHold ();

			currentConsume = consumes [0];
			currentConsume.Hold ();
			currentConsume.Use ();
			break;

		case HandType.Medical:
			currentWeapon.UnHold ();

			currentConsume = consumes [1];
			currentConsume.Hold ();
			currentConsume.Use ();
			break;

		case HandType.Empty:
			currentWeapon.UnHold ();
			break;
		}
	}

	void Start()
	{
		FPSControl.InitControl ();
		
		controller = GetComponent<CharacterController>();
		originalRotation = transform.rotation.eulerAngles.y;
		myTransform = transform;

		Sensitivity = DataManager.Instance.gameOption.sensitivity * 10;
		SensitivityNormal = Sensitivity;
		SensitivitySniper = Sensitivity * 0.18f;
	}

	void Update()
	{
		FPSControl.Command ();
        FPSTouch.Command();

		MovePlayer();
		RotatePlayer();
		OthersPlayerControl();
	}

	void OnGUI ()
	{
		if (GameManager.Instance.onPopup) {
			return;
		}
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, FPSControl.scale);

		Crosshair();
	}

	void Crosshair()
	{
		if (currentWeapon == null) 
			return;

		maximumInaccuracy = currentWeapon.maxInaccuracyHIP;
		baseInaccuracy = currentWeapon.baseInaccuracyHIP;

		// Spread grows by the weapon's increase amount on each call while isFiring is set and
		// shrinks otherwise; the two checks below keep it within base and maximum.
		if (isFiring)
		{
			triggerTime += currentWeapon.inaccuracyIncreaseOverTime;
		}
		else
		{
			triggerTime -= currentWeapon.inaccuracyDecreaseOverTime;
		}
		if(triggerTime >= maximumInaccuracy)
		{
			triggerTime = maximumInaccuracy;
		}
		if (triggerTime <= baseInaccuracy)
		{
			triggerTime = baseInaccuracy;
		}

		// Both arms use the horizontal texture's size. Example: scrW 800, width 20, triggerTime
		// 0.5 puts the right arm at x = (800 + 20) / 2 + 0.5 × 6 = 413.
		float crosshairWidth = crosshairFirstModeHorizontal.width;
		float crosshairHeight = crosshairFirstModeHorizontal.height;

		// right
		Rect t1 = new Rect((FPSControl.scrW + crosshairWidth) * 0.5f + triggerTime * adjustMaxCrosshairSize, (FPSControl.scrH - crosshairHeight) * 0.5f, crosshairWidth, crosshairHeight);
		// down
		Rect t2 = new Rect((FPSControl.scrW - crosshairWidth) * 0.5f, (FPSControl.scrH + crosshairHeight) * 0.5f + triggerTime * adjustMaxCrosshairSize, crosshairWidth, crosshairHeight);
		// left
		Rect t3 = new Rect((FPSControl.scrW - crosshairWidth) * 0.5f - triggerTime * adjustMaxCrosshairSize - crosshairWidth, (FPSControl.scrH - crosshairHeight) * 0.5f, crosshairWidth, crosshairHeight);
		// up
		Rect t4 = new Rect((FPSControl.scrW - crosshairWidth) * 0.5f, (FPSControl.scrH - crosshairHeight) * 0.5f - triggerTime * adjustMaxCrosshairSize - crosshairHeight, crosshairWidth, crosshairHeight);
		
		GUI.DrawTexture(t1, crosshairFirstModeHorizontal);
		GUI.DrawTexture(t2, crosshairFirstModeVertical);
		GUI.DrawTexture(t3, crosshairFirstModeHorizontal);
		GUI.DrawTexture(t4, crosshairFirstModeVertical);
	}

	void RotatePlayer()
	{
		// Example: a slide of 10 with sensitivityX 2000, Sensitivity 5 and DPI 100 gives 10 ×
		// (2000 × 5 × 0.01) / 100 = 10 degrees of yaw.
		InputX = FPSControl.Window2InputSlide.x * (sensitivityX * Sensitivity * 0.01f) / FPSControl.DPI;
		InputY = FPSControl.Window2InputSlide.y * (sensitivityY * Sensitivity * 0.01f) / FPSControl.DPI;

		rotationX += InputX;
		rotationY += InputY;
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		
		// Each frame closes half of the remaining gap to the target, and the weapon root copies
		// the camera's pitch so the weapon stays aligned with the view.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, originalRotation + rotationX, 0), 0.5f);
		PlayerCam.localRotation = Quaternion.Slerp(PlayerCam.localRotation, Quaternion.Euler(-rotationY, 0, 0), 0.5f);
		WeaponRoot.localRotation = PlayerCam.localRotation;
	}

	bool isJump = false;
	void MovePlayer()
	{
        // 대각선 이동시 속도 유지
        float arrow = 0.7071f;
        // Both pad axes are scaled by 0.7071, so a full diagonal (1, 1) has length 1.0 and a
        // straight (0, 1) has length 0.7071 before moveSpeed.
        moveDirection = myTransform.TransformDirection(new Vector3(FPSControl.Window1InputPad.x * arrow, 0, FPSControl.Window1InputPad.y * arrow));
		moveDirection *= moveSpeed;

		if(moveDirection != Vector3.zero)
		{
			animController.animState = AnimState.Run;
		}
		else
		{
			if(animController.animState == AnimState.Run)
			{
				animController.animState = AnimState.Idle;
			}
		}

		if(controller.isGrounded)
		{
			if(isJump)
			{
				isJump = false;
				animController.animState = AnimState.JumpDown;
			}

            if (FPSTouch.WindowJumpBtnPressed) {
                Jump ();
			}
		}
	}

	float downValue = 0.0f;
	void FixedUpdate()
	{
		// Airborne, vertical speed comes from downValue, carried between steps. Example at a 0.02
		// s step: after leaving the ground at jump speed 4, downValue becomes 3.84 and then drops
		// 0.16 per step.
		if(!controller.isGrounded)
		{
			moveDirection.y = downValue;
		}

		// Moves and falls by fixedDeltaTime, so the speed holds at any frame rate.
		controller.Move(moveDirection * Time.fixedDeltaTime);

		if(!controller.isGrounded)
		{
			downValue = moveDirection.y;
			downValue -= gravity * Time.fixedDeltaTime;
		}
	}

	/// <summary>
	/// Nothing runs while a bomb or medical item is held; with auto fire on and allowed by the
	/// weapon, a ray from screen center triggers firing, otherwise the fire button does.
	/// </summary>
	void OthersPlayerControl()
	{
		if(handType == HandType.Bomb || handType == HandType.Medical)
		{
			return;
		}

		if (currentWeapon != null && DataManager.Instance.gameOption.autoFire && currentWeapon.canAutoFire)
		{
			RaycastHit hit;
			if (Physics.Raycast(PlayerCam.GetComponent<Camera>().ScreenPointToRay(new Vector3(FPSControl.HalfScreen.x, FPSControl.HalfScreen.y, 1)), out hit, currentWeapon.distance, currentWeapon.hitLayerMask))
            {
                if (hit.transform != null)
                {
					if (handType == HandType.Melee)
					{
						if (hit.collider.tag == "Body" || hit.collider.tag == "Head" || hit.collider.tag == "Shield")
						{
							PunTeams.Team otherTeam = hit.transform.root.gameObject.GetPhotonView().owner.GetTeam ();
							PunTeams.Team myTeam = PhotonNetwork.player.GetTeam ();

							// The target is attacked when its owner's team differs from ours or it
							// has no team.
							if (otherTeam != myTeam || otherTeam == (byte)PunTeams.Team.none) // 팀원이 아닌 경우
							{
								Attack ();
							}
						}
					}
					else 
					{
						if (hit.collider.tag == "Body" || hit.collider.tag == "Head" || hit.collider.tag == "Shield") {
							if(!reload) {
								PunTeams.Team otherTeam = hit.transform.root.gameObject.GetPhotonView().owner.GetTeam ();
								PunTeams.Team myTeam = PhotonNetwork.player.GetTeam ();
								
								if (otherTeam != myTeam || otherTeam == (byte)PunTeams.Team.none) // 팀원이 아닌 경우
								{
									Shoot ();
								}
							}
							else {
								// Clearing isFiring while not shooting lets the next Shoot or
								// Attack pass its !isFiring check and lets the crosshair shrink.
								if (isFiring) {
									isFiring = false;
								}
							}
						}
						else {
							if (isFiring) {
								isFiring = false;
							}
						}
					}
                }
            }
			else if (isFiring)
			{
				isFiring = false;
			}
		}
		else
		{
			if(handType == HandType.Melee)
			{
				if (FPSTouch.WindowFireBtnPressed)
                {
					Attack ();
				}
			}
			else
			{
				if (FPSTouch.WindowFireBtnPressed && !reload)
                {
					Shoot ();
				}
				else
				{
					if (isFiring)
					{
						isFiring = false;
					}
				}
			}
		}

		// The !reload check keeps a second Reload coroutine from starting while one is running.
		if (FPSTouch.WindowReloadBtnPressed && !reload)
        {
			StartCoroutine ("Reload");
		}
	}

	void Shoot()
	{
		if(currentWeapon.bulletInMagazine <= 0)
		{
			StartCoroutine ("Reload");
		}
		else
		{
			// A shot sets isFiring and the next call clears it, so with fire held shots land at
			// most every other call, and never before nextFireTime.
			if(Time.time > currentWeapon.nextFireTime && !isFiring)
			{
				isFiring = true;
				currentWeapon.Shoot();
				
				currentWeapon.nextFireTime = Time.time + currentWeapon.fireRate;
			}
			else
			{
				isFiring = false;
			}
		}
	}

	void Attack()
	{
		if(Time.time > currentWeapon.nextFireTime && !isFiring)
		{
			isFiring = true;
            currentWeapon.Attack();
			
			currentWeapon.nextFireTime = Time.time + currentWeapon.fireRate;
		}
		else
		{
			isFiring = false;
		}
	}

	public IEnumerator Reload()
	{
		// Runs only when the magazine is not full and reserve ammo remains; either way the button
		// flags and reload are cleared at the end.
		if(currentWeapon.bulletInMagazine < currentWeapon.bulletPerClip && currentWeapon.bulletLeft > 0)
		{
			reload = true;
			
			isFiring = false;
			
			currentWeapon.Reload();
			
			yield return new WaitForSeconds(currentWeapon.anim.GetClip("Reload").length);
			
			currentWeapon.nextFireTime = 0.0f;
			// Example with 30 per clip: 5 loaded and 40 left pool to 45, giving 30 loaded and 15
			// left; 5 and 10 pool to 15 loaded, 0 left.
			currentWeapon.bulletLeft += currentWeapon.bulletInMagazine;
			currentWeapon.bulletInMagazine = 0;
			
			if(currentWeapon.bulletLeft > currentWeapon.bulletPerClip)
			{
				currentWeapon.bulletInMagazine = currentWeapon.bulletPerClip;
				currentWeapon.bulletLeft -= currentWeapon.bulletPerClip;
			}
			else
			{
				currentWeapon.bulletInMagazine = currentWeapon.bulletLeft;
				currentWeapon.bulletLeft = 0;
			}
            GameManager.Instance.UpdateBulletInfo ();
		}

		FPSTouch.WindowFireBtnPressed = false;
		FPSTouch.WindowReloadBtnPressed = false;
		reload = false;

		yield return null;
	} 

	void Jump()
	{
		isJump = true;
		moveDirection.y = jumpSpeed;
	}

	/// <summary>
	/// Each call tilts kickGO1 further by KickUpside and a random sideways amount within
	/// ±KickSideways, and moves kickGO2 along z by 0.2 × KickUpside with x and y set to 0.
	/// </summary>
	public void KickBack()
	{
		kickGO1.localRotation = Quaternion.Euler(kickGO1.localRotation.eulerAngles - new Vector3(currentWeapon.KickUpside, UnityEngine.Random.Range(-currentWeapon.KickSideways, currentWeapon.KickSideways), 0));
		kickGO2.localPosition = new Vector3(0, 0, kickGO2.localPosition.z + (currentWeapon.KickUpside * 0.2f));
	}
}
