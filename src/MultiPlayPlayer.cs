/*
 * Builds and syncs one networked player under Photon. Awake names the object after its owner and
 * stores its transform on the owner. Initialize spawns the equipped weapons, consumables,
 * wearables and skin under the controller's slots. The local copy takes its mount info, levels and
 * stats from DataManager and DBTableManager. Remote copies take mount info from instantiation
 * data, get models without level-based stats, and are moved to layer 13. OnPhotonSerializeView
 * carries pose, hand type and animation state from owner to others, and Update on remote copies
 * eases toward the last received values.
 */
using UnityEngine;

public class MultiPlayPlayer : Photon.MonoBehaviour
{
    /// <summary>
    /// Enabled, with its camera and kick object, only on the local copy; both branches of
    /// Initialize store spawned gear in its FPSMounted slots.
    /// </summary>
    public FPSController controller;
    public AnimController animController;
    /// <summary>
    /// One builder is reused for every resource name; each use ends with Length = 0 so the next
    /// name starts empty.
    /// </summary>
    System.Text.StringBuilder sb = new System.Text.StringBuilder();
    /// <summary>
    /// Written only on remote copies by OnPhotonSerializeView and read by Update, so before the
    /// first packet they hold zero and identity.
    /// </summary>
    private Vector3 correctPlayerPos = Vector3.zero; //We lerp towards this
    private Quaternion correctPlayerRot = Quaternion.identity; //We lerp towards this
    private Quaternion correctWeaponRoot = Quaternion.identity; //We lerp towards this

    /// <summary>
    /// Starts as Empty, and Update never applies Empty, so a remote copy keeps its current hand
    /// until a non-Empty type arrives.
    /// </summary>
    private FPSController.HandType updateHandType = FPSController.HandType.Empty;
    /// <summary>
    /// Copied into animController every frame on remote copies, and None until the first packet.
    /// </summary>
    private AnimState animState = AnimState.None;

    void Awake()
    {
        // D4 pads the owner id to four digits, so owner 7 gives "Player_0007"; ids over 9999 keep
        // all their digits.
        gameObject.name = "Player_" + photonView.ownerId.ToString("D4");
        // Storing the transform on the owner lets the loop at the end of the local Initialize
        // reach every player's object through PhotonNetwork.playerList.
        photonView.owner.TagObject = transform;
    }

    // Use this for initialization
    void Start()
    {
        // Only remote copies initialize themselves; the local copy runs Initialize only when
        // another caller invokes it.
        if (photonView.isMine == false)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        if (photonView.isMine)
        {
            // Input, camera and kick object are turned on here and turned off for remote copies in
            // the else branch.
            controller.enabled = true;
            controller.PlayerCam.gameObject.SetActive(true);
            controller.kickGO2.gameObject.SetActive(true);

            // Slot ids of 0 mean nothing is equipped, and each block below is skipped for them.
            UserMountInfo temp = Singleton<DataManager>.Instance.gameMountInfo;
            if (temp.primary != 0)
            {
                // The first-person model is loaded by the item's objName plus "_FPS", so an
                // objName of "Rifle" loads "Rifle_FPS".
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.primary].objName);
                sb.Append("_FPS");
                GameObject primary = RSC.Instance(sb.ToString());
                sb.Length = 0;
                // Parenting to the hand slot and zeroing the local position and rotation puts the
                // model at the slot's own pose.
                primary.transform.parent = controller.FPSMounted.slotHand;
                primary.transform.localPosition = Vector3.zero;
                primary.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.primary = primary;
                // Each hand item starts inactive after being stored on FPSMounted.
                primary.SetActive(false);
                // Child view ids are offsets from the player's view id: +1 primary, +2 secondary,
                // +3 melee, +4 and +5 consumables. Both branches use the same offsets, so an item
                // has the same id on the owner's and the other clients' copies.
                primary.GetPhotonView().viewID = photonView.viewID + 1;
                primary.GetComponent<Weapon>().SetController(controller);

                Weapon p = primary.GetComponent<Weapon>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.primary];
                RefWeapon weaponItem_ = Singleton<DBTableManager>.Instance.refWeapon[temp.primary];
                int lv_ = Singleton<DataManager>.Instance.gameMountLevel.primary;
                // Level 0 uses the base damage; level n reads lv[n - 1], so level 3 reads lv[2].
                if (lv_ == 0)
                {
                    p.weaponPower = (int)weaponItem_.damage;
                }
                else
                {
                    p.weaponPower = (int)weaponItem_.lv[lv_ - 1];
                }
                // fireRate holds seconds between shots: 4 attacks per second gives 0.25; an
                // attackPerSec of 0 gives positive infinity in float division.
                p.fireRate = 1 / (float)weaponItem_.attackPerSec;
                p.distance = (float)weaponItem_.distance;
                p.bulletPerClip = weaponItem_.bulletPerClip;

                // When the flag is 1, one extra clip is added to both reserve counts: bulletLeft
                // 90 and bulletPerClip 30 give 120.
                if (Singleton<GameManager>.Instance.temp_primary_bullet_plus == 1)
                {
                    p.bulletPerWeapon = (int)weaponItem_.bulletLeft + (int)weaponItem_.bulletPerClip;
                    p.bulletLeft = (int)weaponItem_.bulletLeft + (int)weaponItem_.bulletPerClip;
                }
                else
                {
                    p.bulletPerWeapon = weaponItem_.bulletLeft;
                    p.bulletLeft = weaponItem_.bulletLeft;
                }

                p.KickUpside = weaponItem_.kickUpside;
                p.KickSideways = weaponItem_.kickSideways;
                p.baseInaccuracyHIP = weaponItem_.baseHIP;
                p.maxInaccuracyHIP = weaponItem_.maxHIP;
                p.inaccuracyIncreaseOverTime = weaponItem_.increaseTime;
                p.inaccuracyDecreaseOverTime = weaponItem_.decreaseTime;
            }
            // Same steps as the primary, with view id offset +2, its own level and its own bonus
            // flag.
            if (temp.secondary != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.secondary].objName);
                sb.Append("_FPS");
                GameObject secondary = RSC.Instance(sb.ToString());
                sb.Length = 0;
                secondary.transform.parent = controller.FPSMounted.slotHand;
                secondary.transform.localPosition = Vector3.zero;
                secondary.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.secondary = secondary;
                secondary.SetActive(false);
                secondary.GetPhotonView().viewID = photonView.viewID + 2;
                secondary.GetComponent<Weapon>().SetController(controller);

                Weapon p = secondary.GetComponent<Weapon>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.secondary];
                RefWeapon weaponItem_ = Singleton<DBTableManager>.Instance.refWeapon[temp.secondary];
                int lv_ = Singleton<DataManager>.Instance.gameMountLevel.secondary;
                if (lv_ == 0)
                {
                    p.weaponPower = (int)weaponItem_.damage;
                }
                else
                {
                    p.weaponPower = (int)weaponItem_.lv[lv_ - 1];
                }
                p.fireRate = 1 / (float)weaponItem_.attackPerSec;
                p.distance = (float)weaponItem_.distance;
                p.bulletPerClip = weaponItem_.bulletPerClip;

                // Read from its own GameManager field, so the primary and secondary bonuses are
                // independent.
                if (Singleton<GameManager>.Instance.temp_secondery_bullet_plus == 1)
                {
                    p.bulletPerWeapon = (int)weaponItem_.bulletLeft + (int)weaponItem_.bulletPerClip;
                    p.bulletLeft = (int)weaponItem_.bulletLeft + (int)weaponItem_.bulletPerClip;
                }
                else
                {
                    p.bulletPerWeapon = weaponItem_.bulletLeft;
                    p.bulletLeft = weaponItem_.bulletLeft;
                }

                p.KickUpside = weaponItem_.kickUpside;
                p.KickSideways = weaponItem_.kickSideways;
                p.baseInaccuracyHIP = weaponItem_.baseHIP;
                p.maxInaccuracyHIP = weaponItem_.maxHIP;
                p.inaccuracyIncreaseOverTime = weaponItem_.increaseTime;
                p.inaccuracyDecreaseOverTime = weaponItem_.decreaseTime;
            }
            // Melee follows the same stat path as the guns, but without any bonus flag; its bullet
            // counts are copied straight from the table.
            if (temp.melee != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.melee].objName);
                sb.Append("_FPS");
                GameObject melee = RSC.Instance(sb.ToString());
                sb.Length = 0;
                melee.transform.parent = controller.FPSMounted.slotHand;
                melee.transform.localPosition = Vector3.zero;
                melee.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.melee = melee;
                melee.SetActive(false);
                melee.GetPhotonView().viewID = photonView.viewID + 3;
                melee.GetComponent<Weapon>().SetController(controller);

                Weapon p = melee.GetComponent<Weapon>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.melee];
                RefWeapon weaponItem_ = Singleton<DBTableManager>.Instance.refWeapon[temp.melee];
                int lv_ = Singleton<DataManager>.Instance.gameMountLevel.melee;
                if (lv_ == 0)
                {
                    p.weaponPower = (int)weaponItem_.damage;
                }
                else
                {
                    p.weaponPower = (int)weaponItem_.lv[lv_ - 1];
                }
                p.fireRate = 1 / (float)weaponItem_.attackPerSec;
                p.distance = (float)weaponItem_.distance;
                p.bulletPerClip = weaponItem_.bulletPerClip;
                // The table's bulletLeft is assigned with no cast here.
                p.bulletPerWeapon = weaponItem_.bulletLeft;
                p.bulletLeft = weaponItem_.bulletLeft;

                p.KickUpside = weaponItem_.kickUpside;
                p.KickSideways = weaponItem_.kickSideways;
                p.baseInaccuracyHIP = weaponItem_.baseHIP;
                p.maxInaccuracyHIP = weaponItem_.maxHIP;
                p.inaccuracyIncreaseOverTime = weaponItem_.increaseTime;
                p.inaccuracyDecreaseOverTime = weaponItem_.decreaseTime;
            }

            // Wearables load by plain objName without the "_FPS" suffix, reset scale to one, and
            // are not stored on the controller.
            if (temp.head != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.head].objName);
                wearing.transform.parent = controller.FPSMounted.slotHead;
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            if (temp.face != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.face].objName);
                wearing.transform.parent = controller.FPSMounted.slotFace;
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            if (temp.back != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.back].objName);
                wearing.transform.parent = controller.FPSMounted.slotBack;
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            // Feet get two separate instances, one per entry of slotFoot, index 0 and index 1.
            if (temp.foot != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.foot].objName);
                wearing.transform.parent = controller.FPSMounted.slotFoot[0];
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
                wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.foot].objName);
                wearing.transform.parent = controller.FPSMounted.slotFoot[1];
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            // The skin is a texture loaded from Resources at "Skin/" plus objName and set on a new
            // Mobile/Diffuse material for the skinned mesh renderer.
            if (temp.skin != 0)
            {
                sb.Append("Skin/");
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.skin].objName);
                Texture skin = Resources.Load<Texture>(sb.ToString());
                sb.Length = 0;
                controller.playerSkin = new Material(Shader.Find("Mobile/Diffuse"));
                controller.playerSkin.mainTexture = skin;
                controller.skinMeshRenderer.material = controller.playerSkin;
            }
            // Consumable slot 0 uses view id offset +4; amount is refValue at level 0, otherwise
            // lv[level - 1] from refConsume.
            if (temp.consume[0] != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.consume[0]].objName);
                sb.Append("_FPS");
                GameObject consume = RSC.Instance(sb.ToString());
                sb.Length = 0;
                consume.transform.parent = controller.FPSMounted.slotHand;
                consume.transform.localPosition = Vector3.zero;
                consume.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.consume[0] = consume;
                consume.SetActive(false);
                consume.GetPhotonView().viewID = photonView.viewID + 4;

                Consume c = consume.GetComponent<Consume>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.consume[0]];
                int lv_ = Singleton<DataManager>.Instance.gameMountLevel.consume[0];
                if (lv_ == 0)
                {
                    c.amount = (int)Singleton<DBTableManager>.Instance.refConsume[temp.consume[0]].refValue;
                }
                else
                {
                    c.amount = (int)Singleton<DBTableManager>.Instance.refConsume[temp.consume[0]].lv[lv_ - 1];
                }
            }
            // Consumable slot 1 mirrors slot 0 with view id offset +5 and its own level.
            if (temp.consume[1] != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.consume[1]].objName);
                sb.Append("_FPS");
                GameObject consume = RSC.Instance(sb.ToString());
                sb.Length = 0;
                consume.transform.parent = controller.FPSMounted.slotHand;
                consume.transform.localPosition = Vector3.zero;
                consume.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.consume[1] = consume;
                consume.SetActive(false);
                consume.GetPhotonView().viewID = photonView.viewID + 5;

                Consume c = consume.GetComponent<Consume>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.consume[1]];
                int lv_ = Singleton<DataManager>.Instance.gameMountLevel.consume[1];
                if (lv_ == 0)
                {
                    c.amount = (int)Singleton<DBTableManager>.Instance.refConsume[temp.consume[1]].refValue;
                }
                else
                {
                    c.amount = (int)Singleton<DBTableManager>.Instance.refConsume[temp.consume[1]].lv[lv_ - 1];
                }
            }

            // Once the local player is set up, each player's MultiPlayUserInfo is initialized;
            // players whose TagObject is not a Transform yet are skipped. The count comes from the
            // room, while the entries come from playerList.
            for (int i = 0; i < PhotonNetwork.room.playerCount; i++)
            {
                Transform temp_ = PhotonNetwork.playerList[i].TagObject as Transform;
                if (temp_ != null)
                {
                    temp_.GetComponent<MultiPlayUserInfo>().Initialize();
                }
            }
        }
        else
        {
            controller.enabled = false;
            controller.PlayerCam.gameObject.SetActive(false);
            controller.kickGO2.gameObject.SetActive(false);

            // The owner's mount info arrives as the first instantiation argument, converted to a
            // string and parsed by PlayerPrefsPro.StringToClass.
            UserMountInfo temp = PlayerPrefsPro.StringToClass<UserMountInfo>(photonView.instantiationData[0].ToString());
            // Remote weapons receive only model, placement, view id and controller; no damage,
            // ammo or spread values are set on this side.
            if (temp.primary != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.primary].objName);
                sb.Append("_FPS");
                GameObject primary = RSC.Instance(sb.ToString());
                sb.Length = 0;
                primary.transform.parent = controller.FPSMounted.slotHand;
                primary.transform.localPosition = Vector3.zero;
                primary.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.primary = primary;
                primary.SetActive(false);
                primary.GetPhotonView().viewID = photonView.viewID + 1;
                primary.GetComponent<Weapon>().SetController(controller);
            }
            if (temp.secondary != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.secondary].objName);
                sb.Append("_FPS");
                GameObject secondary = RSC.Instance(sb.ToString());
                sb.Length = 0;
                secondary.transform.parent = controller.FPSMounted.slotHand;
                secondary.transform.localPosition = Vector3.zero;
                secondary.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.secondary = secondary;
                secondary.SetActive(false);
                secondary.GetPhotonView().viewID = photonView.viewID + 2;
                secondary.GetComponent<Weapon>().SetController(controller);
            }
            if (temp.melee != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.melee].objName);
                sb.Append("_FPS");
                GameObject melee = RSC.Instance(sb.ToString());
                sb.Length = 0;
                melee.transform.parent = controller.FPSMounted.slotHand;
                melee.transform.localPosition = Vector3.zero;
                melee.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.melee = melee;
                melee.SetActive(false);
                melee.GetPhotonView().viewID = photonView.viewID + 3;
                melee.GetComponent<Weapon>().SetController(controller);
            }

            if (temp.head != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.head].objName);
                wearing.transform.parent = controller.FPSMounted.slotHead;
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            if (temp.face != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.face].objName);
                wearing.transform.parent = controller.FPSMounted.slotFace;
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            if (temp.back != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.back].objName);
                wearing.transform.parent = controller.FPSMounted.slotBack;
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            if (temp.foot != 0)
            {
                GameObject wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.foot].objName);
                wearing.transform.parent = controller.FPSMounted.slotFoot[0];
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
                wearing = RSC.Instance(Singleton<DBTableManager>.Instance.defineItem[temp.foot].objName);
                wearing.transform.parent = controller.FPSMounted.slotFoot[1];
                wearing.transform.localPosition = Vector3.zero;
                wearing.transform.localEulerAngles = Vector3.zero;
                wearing.transform.localScale = Vector3.one;
            }
            if (temp.skin != 0)
            {
                sb.Append("Skin/");
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.skin].objName);
                Texture skin = Resources.Load<Texture>(sb.ToString());
                sb.Length = 0;
                controller.playerSkin = new Material(Shader.Find("Mobile/Diffuse"));
                controller.playerSkin.mainTexture = skin;
                controller.skinMeshRenderer.material = controller.playerSkin;
            }
            if (temp.consume[0] != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.consume[0]].objName);
                sb.Append("_FPS");
                GameObject consume = RSC.Instance(sb.ToString());
                sb.Length = 0;
                consume.transform.parent = controller.FPSMounted.slotHand;
                consume.transform.localPosition = Vector3.zero;
                consume.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.consume[0] = consume;
                consume.SetActive(false);
                consume.GetPhotonView().viewID = photonView.viewID + 4;

                Consume c = consume.GetComponent<Consume>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.consume[0]];
                // Remote consumables always use the base refValue, since the owner's levels are
                // not read here.
                c.amount = (int)Singleton<DBTableManager>.Instance.refConsume[temp.consume[0]].refValue;
            }
            if (temp.consume[1] != 0)
            {
                sb.Append(Singleton<DBTableManager>.Instance.defineItem[temp.consume[1]].objName);
                sb.Append("_FPS");
                GameObject consume = RSC.Instance(sb.ToString());
                sb.Length = 0;
                consume.transform.parent = controller.FPSMounted.slotHand;
                consume.transform.localPosition = Vector3.zero;
                consume.transform.localEulerAngles = Vector3.zero;
                controller.FPSMounted.consume[1] = consume;
                consume.SetActive(false);
                consume.GetPhotonView().viewID = photonView.viewID + 5;

                Consume c = consume.GetComponent<Consume>();
                DefineItem item_ = Singleton<DBTableManager>.Instance.defineItem[temp.consume[1]];
                c.amount = (int)Singleton<DBTableManager>.Instance.refConsume[temp.consume[1]].refValue;
            }

            // Passing true includes inactive children, so the hidden weapons and consumables are
            // also moved; objects tagged Player or Magnet keep their layer.
            Transform[] tl = gameObject.GetComponentsInChildren<Transform>(true);
            for (int j = 0; j < tl.Length; j++)
            {
                if (tl[j].tag != "Player" && tl[j].tag != "Magnet")
                {
                    tl[j].gameObject.layer = 13;
                }
            }
            // Only this object's own user info is initialized here, unlike the local branch, which
            // loops over every player.
            GetComponent<MultiPlayUserInfo>().Initialize();
        }
        // Runs for both local and remote copies once their gear is in place.
        controller.InitPlayerState();
    }

    /// <summary>
    /// Write and read order must match exactly: position, body rotation, weapon root rotation, hand
    /// type byte, then animation state byte. Both enums travel as a byte, so only values 0 to 255
    /// survive.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            //We own this player: send the others our data
            stream.SendNext((Vector3)transform.position);
            stream.SendNext((Quaternion)transform.rotation);
            stream.SendNext((Quaternion)controller.WeaponRoot.rotation);

            stream.SendNext((byte)controller.handType);
            stream.SendNext((byte)animController.animState);
        }
        else
        {
            //Network player, receive data
            correctPlayerPos = (Vector3)stream.ReceiveNext();
            correctPlayerRot = (Quaternion)stream.ReceiveNext();
            correctWeaponRoot = (Quaternion)stream.ReceiveNext();

            updateHandType = (FPSController.HandType)(byte)stream.ReceiveNext();
            animState = (AnimState)(byte)stream.ReceiveNext();
        }
    }

    void Update()
    {
        if (!photonView.isMine)
        {
            // Each frame moves the fraction deltaTime × 5 of the remaining gap; at 60 fps that is
            // about 0.083, so motion eases in instead of snapping to each packet.
            transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);
            transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * 5);
            controller.WeaponRoot.rotation = Quaternion.Lerp(controller.WeaponRoot.rotation, correctWeaponRoot, Time.deltaTime * 5);

            // SetHandType is called only when the received type is non-Empty and differs from the
            // current one, so the hand is not reset every frame.
            if (updateHandType != FPSController.HandType.Empty)
            {
                if (updateHandType != controller.handType)
                    controller.SetHandType(updateHandType);
            }

            animController.animState = animState;
        }
    }
}
