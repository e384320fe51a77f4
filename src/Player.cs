/*
 * Drives the player car during a run. Awake and InitPlayer swap in the selected car model and load
 * its stats from GameConfig.carData, and ResetGame then puts run state back to its start values,
 * both here and in other managers, before starting the ready panel. On each frame in the Normal
 * state, Update drains fuel (life), eases the speed multiplier ratio toward a cap set by the
 * active power-ups, counts down power-up timers and turns ratio into distance. Most run state is
 * static, so SmoothMove, the item managers and the UI read and write it directly, and Player.self
 * gives them this instance. Running out of fuel and coasting to a stop leads, after three seconds,
 * to game over and the buy-life offer.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
    public float maxSpeed = 1f;
    public float dMaxSpeed = 1f;
    public static bool IsPlane = false;
    public static bool IsReward = false;
    public static bool IsRewardflg = false;
    public GameReadyPanel readyPanel;
    public float oilCost = 1f;
    public float aSpeed = 1f;
    public int control = 1;

    /// <summary>
    /// Speed caps indexed by the car config's dMaxSpeed and maxSpeed strings (0 to 5). dSpeedArr
    /// gives the normal cap and speedArr the boosted cap; for example, index 2 gives 1.35 normally
    /// and 1.4 when boosted.
    /// </summary>
    private float[] dSpeedArr = new float[6] { 1.05f, 1.25f, 1.35f, 1.45f, 1.6f, 1.7f };
    private float[] speedArr = new float[6] { 1.1f, 1.3f, 1.4f, 1.5f, 1.7f, 1.8f };
    public static   float rewardY = 50;
    public static Vector3 Rememberposition;
    public static int selecetIndex = 1;
    private static int flg = 1;
    private static int oldflg = 1;
    public static Player self = null;
    public static GameObject selectedCar;
    /// <summary>
    /// Remaining fuel, shared statically. UpdateLife drains it each frame and AddLife refills it,
    /// capped at the car's configured life.
    /// </summary>
    public static float life = 100;
    public bool chaSpeedUp = false;
    public float chaTime = 0;
    public float chaLinkTime = 0;
    public int chaState;

    public static bool powerup_jibian = false;
    public static bool powerup_biu = false;
    public static bool powerup_invincible = false;
    public static bool powerup_invisible = false;
    public static bool powerup_jiasudai = false;
    public static bool powerup_fend = false;
    public static int powerup_fend_times = 0;
    public static bool powerup_megnet = false;

    public static bool powerup_jiasujiyou = false;
    public static bool powerup_jinsuzhishen = false;
    public static bool powerup_jisujiyou = false;
    public static bool powerup_pengzhuangfangyu = false;
    public static bool powerup_shuangbeijinbi = false;

    private int allscore = 3000;
    /// <summary>
    /// One countdown shared by every timed power-up. When it reaches zero, UpdatePowerUp clears the
    /// invincible, invisible, speed-strip, magnet and both oil flags together.
    /// </summary>
    public static float powerupTime = 0;
    public static bool powerupInvincibleShow = false;
    public static bool powerupInvisibleShow = false;
    public static bool powerupJisujiyouShow = false;
    public static bool powerupJinsuzhishenShow = false;
    public static int items = 0;
    public static int coins = 0;
    public static int getCoin = 0;
    public static float time = 0;
    private GameObject mysaiche;
    private GameObject shade;
    public static BoxCollider boxCollider;
    public static float waitTime = 8;
    public static float gameTime = 0;
    public static int distance = 0;
    private float pdistance = 0;
    public static int oilStationGroup;
    private CarModel carData;
    public static int gameState;
    /// <summary>
    /// Current speed multiplier, where 0 means stopped. UpdateDistance multiplies it into distance,
    /// and UpdateRateByTime eases it toward the active cap.
    /// </summary>
    public static float ratio = 0;
    public static bool PassedOilStation = false;
    private bool ISTEST = true;

    //道具球计数
    public static int jinsuzhishenNum = 0;
    public static int shenmingjiyouNum = 0;
    public static int jiasujiyouNum = 0;
    public static int jisujiyouNum = 0;
    public static bool pengzhuangfangyuNum = false;
    public static bool shuangbeijinbiNum = false;

    void Awake()
    {
        Application.targetFrameRate = 40;
        IsReward = false;
        rewardY = 50;
        // Set in Awake so that other scripts can reach this instance through Player.self before
        // any Start runs.
        self = this;
        shade = transform.FindChild("shade").gameObject;
        boxCollider = GetComponent<BoxCollider>();
        StartCoroutine(InitPlayer());
    }

    void Start()
    {
        // RoadManager.self is assigned in its Awake, which Unity runs before any Start, so the
        // track can be built here.
        RoadManager.self.Reset();
    }
    void Update()
    {
        // After game over only ratio keeps updating, so the car keeps easing toward its current
        // cap instead of freezing in place.
        if (Player.gameState == Constant.State_Gameover)
        {
            UpdateRateByTime();
        }
        if (Player.gameState == Constant.State_Normal)
        {
            UpdateLife();
            time += Time.deltaTime;
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
            }
            else
            {
                waitTime = 10;
            }

            UpdateRateByTime();

            UpdatePowerUp();

            UpdateDistance();
        }
    }
    public static void setReward()
    {
        IsReward = true;
    }

    public IEnumerator InitPlayer()
    {
        IsPlane = false;
        Constant.PLAYER_SPEED = 60;
        PlaneWarning.warningTimes = 0;
        PlaneMove.PlanebeAttacttimes = 0;
        BombPointManager.PointTimes = 0;
        Debug.LogError("selecetIndex:" + selecetIndex);
        // Removes the placeholder "car" child, then reparents the chosen car from the PlayCars
        // group under the player at the local origin.
        Destroy(transform.FindChild("car").gameObject);
        selectedCar = GameObject.Find("PlayCars/car" + selecetIndex);
        selectedCar.transform.parent = transform;
        selectedCar.transform.localPosition = Vector3.zero;
        selectedCar.transform.rotation = Quaternion.Euler(0, 0, 0);
        // selecetIndex is 1-based, so car 1 reads carData[0].
        carData = GameConfig.carData[selecetIndex - 1];
        Debug.LogError(GameConfig.carData.ToString());
        life = float.Parse(carData.life);
        // The config stores table indices rather than speeds; for example, maxSpeed "0" gives 1.1
        // and dMaxSpeed "0" gives 1.05.
        maxSpeed = speedArr[int.Parse(carData.maxSpeed)];
        dMaxSpeed = dSpeedArr[int.Parse(carData.dMaxSpeed)];
        aSpeed = float.Parse(carData.aSpeed);
        oilCost = float.Parse(carData.oilCost);
        control = int.Parse(carData.control);
        Debug.Log(maxSpeed + "    " + dMaxSpeed + "    " + aSpeed + "     " + oilCost);
        // The chosen car was reparented first, so destroying the PlayCars group removes only the
        // unselected cars.
        Destroy(GameObject.Find("PlayCars"));
        mysaiche = selectedCar.transform.FindChild("car").gameObject;
        // Unity carries out Destroy after the current frame's update, so the short wait lets the
        // removals above finish before ResetGame runs.
        yield return new WaitForSeconds(0.01f);
        ResetGame();
    }

    /// <summary>
    /// Static fields here and in Controller, ItemManager, CarEffects and EnemyAI keep their values
    /// from one run to the next, so each must be reset here. The method ends by starting
    /// MainGameUI.GameStart and the ready panel, and it needs carData and selectedCar to be set
    /// first.
    /// </summary>
    public void ResetGame()
    {
        if (MainUI.useAD)
        {
            Adunion4Unity.Instance.closeBannerAd();
        }

        transform.position = new Vector3(0, 0, 0);
        transform.rotation = Quaternion.Euler(0, 0, 0);
        EnemyManager.self.Reset();

        life =  float.Parse(carData.life);
        chaLinkTime = 0;
        chaState = 0;
        chaTime = 0;
        time = 0;
        ratio = 0;
        waitTime = 8;
        pdistance = 0;
        distance = 0;
        getCoin = 0;
        items = 0;
        // Starts the oil station cycle on segment group 1; SmoothMove moves oilStationGroup 1→2→3→4→1 as each
        // station is passed.
        oilStationGroup = 1;

        powerup_invincible = false;

        // Restores the collider's width and length and keeps its current height.
        boxCollider.size = new Vector3(1.06f, boxCollider.size.y, 2.2f);

        powerup_jiasudai = false;
        powerup_megnet = false;
        powerup_fend = false;

        powerup_jibian = false;
        powerup_biu = false;
        powerup_invisible = false;
        powerup_jiasujiyou = false;
        powerup_jinsuzhishen = false;
        powerup_jisujiyou = false;

        powerupInvincibleShow = false;
        powerupInvisibleShow = false;
        powerupJisujiyouShow = false;
        powerupJinsuzhishenShow = false;
        chaSpeedUp = false;
        Controller.preButtonState = 0;
        Controller.buttonState = 0;

        Controller.moveLeft = false;
        Controller.moveRight = false;
        MainGameUI.leftPress = false;
        MainGameUI.leftRelease = false;
        MainGameUI.rightPress = false;
        MainGameUI.rightRelease = false;
        Controller.self.track = 3;
        chaSpeedUp = false;
        CarEffects.self.isSparksLeft = false;
        CarEffects.self.isSparksRight = false;
        if (ISTEST)
        {
            transform.FindChild("carE").transform.FindChild("line01").renderer.enabled = false;
            transform.FindChild("carE").transform.FindChild("line02").renderer.enabled = false;
            transform.FindChild("carE").transform.FindChild("line03").renderer.enabled = false;
        }
        else
        {
            selectedCar.transform.FindChild("car").transform.FindChild("line01").renderer.enabled = false;
            selectedCar.transform.FindChild("car").transform.FindChild("line02").renderer.enabled = false;
            selectedCar.transform.FindChild("car").transform.FindChild("line03").renderer.enabled = false;
        }
        ItemManager.AdjustitemDelayTime = 2;
        ItemManager.itemDelayTime = 8;
        ItemManager.ItemId = 0;
        ItemManager.isFirst = true;
        ItemManager.Init();
        CoinInit.self.ResetPosition(1);
        CoinInit.self.ResetPosition(2);
        CoinInit.self.ResetPosition(3);

        CarEffects.isRightLights = false;
        CarEffects.isLeftLights = false;
        EnemyAI.isBackToNearTrack = false;
        EnemyAI.backToNearCheck = false;
        EnemyAI.backToNearState = 0;

        PassedOilStation = false;

        StartCoroutine(MainGameUI.self.GameStart());
        readyPanel.startReady();
    }

    /// <summary>
    /// Burns oilCost * 0.55 fuel per frame, not scaled by frame time, and skips this during the
    /// plane event and reward mode; with oilCost 1, 100 fuel runs out after about 182 frames. Once
    /// life is clamped to 0 and ratio has eased down to 0, CheckDead starts. It can start on
    /// several frames, but after the first one ends the run, the later ones see the Gameover state
    /// and do nothing.
    /// </summary>
    private void UpdateLife()
    {
        if (IsPlane)
        {
            return;
        }
        if (IsReward)
        {
            return;
        }
        if (powerup_jisujiyou)
        {
            life -= oilCost * 0.55f;
        }
        else
        {
            life -= oilCost * 0.55f;
        }

        if (life <= 0)
        {
            life = 0; 
            if (Player.self.GetRatio() <= 0)
            {
			    StartCoroutine(CheckDead());
            }
        }
    }

    /// <summary>
    /// Gives three seconds of grace. If fuel was refilled in the meantime (for example by an oil
    /// station through AddLife), invincibility is on, or the game is paused or already over,
    /// nothing happens; otherwise the run ends and the buy-life offer is shown.
    /// </summary>
    IEnumerator CheckDead()
    {
        yield return new WaitForSeconds(3);

        if (life <= 0 && !(powerup_invincible) && gameState != Constant.State_Pause && gameState != Constant.State_Gameover)
        {
            gameState = Constant.State_Gameover;
            MainGameUI.self.BuyLife();
        }
    }

    /// <summary>
    /// Adds PLAYER_SPEED * 0.02 * ratio per frame into the float pdistance and exposes its whole
    /// part as distance; at speed 60 and ratio 1 that adds 1.2 per frame. Distance stays frozen in
    /// reward mode.
    /// </summary>
    private void UpdateDistance()
    {
        if (IsReward)
        {
            return;
        }
        if (gameState == Constant.State_Normal)
        {
            pdistance += Constant.PLAYER_SPEED * 0.02f * ratio;
            distance = (int)pdistance;
        }
    }

    /// <summary>
    /// Picks a cap and step rate in priority order: invincible, then out of fuel, then charged
    /// boost, then speed strip, and otherwise the car's normal cap dMaxSpeed with aSpeed. It then
    /// moves ratio toward that cap by at most one step per frame.
    /// </summary>
    private void UpdateRateByTime()
    {
        float maxVal = dMaxSpeed;
        float k = aSpeed;

        // These two oil power-ups force ratio to the boosted cap at the start of every call, so
        // the easing below can lower it by at most one step before the next call sets it back.
        if (powerup_jiasujiyou)
        {

           ratio = maxSpeed;

        }
        if (powerup_jinsuzhishen)
        {
            ratio = maxSpeed;

        }
        if (powerup_invincible)
        {
            maxVal = maxSpeed;
            k = 2 * aSpeed;
        }
        else if (life == 0)
        {
            maxVal = 0;
            k = 2;
        }
        else if (chaSpeedUp && chaTime > 0)
        {
            maxVal = maxSpeed;
            k = 1.5f * aSpeed;
        }
        else if (powerup_jiasudai)
        {
            maxVal = maxSpeed;
            k = 2 * aSpeed;
        }

        // Accelerates by 0.004 * k per frame, clamped to the cap; with aSpeed 1, going from 0 up
        // to a 1.05 cap takes about 263 frames.
        if (ratio < maxVal)
        {
            ratio = ratio + 0.004f * k;
            if (ratio > maxVal)
            {
                ratio = maxVal;
            }
        }

        if (ratio > maxVal)
        {
            if (life <= 0)
            {
                ratio = ratio - 0.004f * k;
                if (ratio < maxVal)
                {
                    ratio = maxVal;
                }
            }
            else
            {

                // While fuel remains, any excess over the cap (for example after a boost ends)
                // drops by a fixed 0.0024 per frame, whatever k is.
                ratio = ratio - 0.0024f;
                if (ratio < maxVal)
                {
                    ratio = maxVal;
                }

            }
        }
    }
    /// <summary>
    /// Counts down chaTime (ending the charged boost), chaLinkTime (resetting chaState) and the
    /// shared powerupTime, then clears expired power-up flags. Each Show flag drops half a second
    /// before powerupTime runs out. jinsuzhishen ends by distance instead: its Show flag drops past
    /// 900 and the effect itself ends at 1000.
    /// </summary>
    private void UpdatePowerUp()
    {
        if (chaTime > 0)
        {
            chaTime -= Time.deltaTime;
        }
        else
        {
            chaSpeedUp = false;
        }

        if (chaLinkTime > 0)
        {
            chaLinkTime -= Time.deltaTime;
        }
        else
        {
            chaLinkTime = 0;
            chaState = 0;
        }

        if (powerupTime > 0)
        {
            powerupTime -= Time.deltaTime;
        }

        if (powerup_invincible && powerupTime < 0.5f)
        {
           powerupInvincibleShow = false;
        }

        if (powerup_invisible && powerupTime < 0.5f)
        {
            powerupInvisibleShow = false;
        }

        if (powerup_jisujiyou && powerupTime < 0.5f)
        {
           powerupJisujiyouShow = false;
        }
        if (distance >900)
        {
            powerupJinsuzhishenShow = false;
        }
        if (powerup_jinsuzhishen&&distance>=1000)
        {
            powerup_jinsuzhishen = false;
        }
        if (powerupTime <= 0)
        {
            if (powerup_invincible)
            {
                // Invincibility is the only flag here with an end routine, so the flag is checked
                // and JiasuManager.JiasuEnd started before the flag is cleared.
                StartCoroutine(JiasuManager.self.JiasuEnd());
                powerup_invincible = false;
            }

            powerup_invisible = false;

            powerup_jiasudai = false;
            powerup_megnet = false;

            powerup_jisujiyou = false;
            powerup_jiasujiyou = false;
        }

        // The shader is applied again every frame: the see-through look while the invisible or
        // jisujiyou Show flag is up, and the normal look otherwise.
        if (powerupInvisibleShow||powerupJisujiyouShow)
        {
            InvisibleShader();
        }
        else
        {
            NormalShader();
        }
    }

    /// <summary>
    /// Opaque outlined material at full alpha, with the "shade" child found in Awake switched on.
    /// </summary>
    private void NormalShader()
    {
        selectedCar.transform.FindChild("car").transform.FindChild("Surface").renderer.material.shader = Shader.Find("Outlined/Silhouetted Diffuse");
        selectedCar.transform.FindChild("car").transform.FindChild("Surface").renderer.material.color = new Color(1, 1, 1, 1);
        shade.SetActive(true);
    }

    /// <summary>
    /// Transparent material at alpha 0.25, with the "shade" child hidden.
    /// </summary>
    private void InvisibleShader()
    {
        selectedCar.transform.FindChild("car").transform.FindChild("Surface").renderer.material.shader = Shader.Find("Transparent/Diffuse");
        selectedCar.transform.FindChild("car").transform.FindChild("Surface").renderer.material.color = new Color(1, 1, 1, 0.25f);
        shade.SetActive(false);
    }

    public float GetRatio()
    {
        return ratio;
    }
    public void SetRatio(float r)
    {
        ratio = r;
    }

    public static void AddItem(int _item)
    {
        items += _item;
    }
    /// <summary>
    /// Coins count 5, distance 1 and items 10 each; for example, 10 coins, distance 500 and 3 items
    /// give 50 + 500 + 30 = 580.
    /// </summary>
    public static int GetCurScore()
    {
        return (getCoin * 5 + distance + items * 10);
    }
    /// <summary>
    /// Adds to both the run's coins and the stored total, and writes the total to PlayerPrefs
    /// "Coins" on every call.
    /// </summary>
    public static void addScore(int _score)
	{
		getCoin += _score;
        coins += _score;
        PlayerPrefs.SetInt("Coins", coins);
	}
    /// <summary>
    /// Refills fuel and caps it at the selected car's configured life, read again from GameConfig
    /// on each call.
    /// </summary>
    public void AddLife(int v)
    {
        life += v;
        if (life > int.Parse(GameConfig.carData[Player.selecetIndex-1].life))
        {
            life = int.Parse(GameConfig.carData[Player.selecetIndex - 1].life);
           
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "wandao")
        {
            Debug.Log("wandao");
        }			
    }

    /// <summary>
    /// Switches into the reward sequence. It raises the sprite draw flag and IsRewardflg, clears
    /// the shared power-up timer, plays the invincible sound and has MainGameUI grant the reward
    /// invincibility.
    /// </summary>
    void startdraw()
        {
            mySprite.startDraw = true;
            IsRewardflg = true;
            powerupTime = 0; 
            if (powerupTime <= 0)
            {
                SoundsManager.self.PlayWuDi();
                MainGameUI.self.GetInvincible_reward();
                if (Player.powerup_invincible)
                {
                    ItemManager.ItemId = 0;
                }
                else
                {
                    ItemManager.ItemId = 0;
                }
                ItemManager.isFirst = false;
            }
        }
    /// <summary>
    /// Rebuilds the track, then sets IsReward, which freezes fuel drain and distance counting.
    /// </summary>
    private void setRewardTrue() {
        RoadManager.self.Reset();
        IsReward = true;
           Debug.Log("222222222aaaaaaaaaaaaaaaaaa");
        }

}
