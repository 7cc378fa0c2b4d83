/*
 * Drives the in-game heads-up display: the score, high-score, food, coin and timer texts, the
 * health bar, combo and time pop-ups, and the pause and game-over screens. Health is stored as the
 * pixel width of the gui_Blood texture. Awake records the starting width in bloodValue and the
 * working rect in cur. The injury and healing methods change cur.width and tween the texture
 * toward it through OnBloodUpdate, while the bFlicker and bBoxflicker flags, polled by Update each
 * frame, drive the warning flicker. Dead sets Config.Pause, empties the bar and calls
 * ShowGameOver, whose coroutine waits two seconds before showing the game-over group and counting
 * the score up; in this class Config.Pause is cleared only in OnCompleteColor, at the end of the
 * fade-out that GoOn starts.
 */
using System.Collections;
using UnityEngine;

public class HUD : MonoBehaviour
{
    /// <summary>
    /// Divisor of the full bar width used by BeInjured and healing, so each call removes or adds a
    /// fifth; for example, a 200-pixel bar changes by 40 pixels.
    /// </summary>
    private const int bloodAmount = 5;
    public SoundControl soundControl;
    public PlayerStatus playerStatus;
    public GameObject OverInfo;
    public SpriteText sp_gui_OverScore;
    public GameObject OverGround;
    private GUIControl guiManager;
    public GameObject PauseGroup;
    public GameObject OverGroup;
    public GameObject bloodGroup;
    public GameObject hudGroup;
    public GUIText gui_time;
    public GUIText gui_HightScore;
    public GUIText gui_score;
    public GUIText gui_foodcount;
    public GUIText gui_coincount;
    public ShowCombo showCombo;
    public ShowCombo showBigCombo;
    public SpriteText sp_BigComboScore;
    public ShowTime showTime;
    public PunishTime punishTime;
    public GameObject objGameOverMark;
    public GUITexture gui_NewScore;
    public GameObject gui_GameOverBImage;
    public GUITexture gui_headers;
    public GUITexture gui_Blood;
    public GUITexture gui_Bloodbox;
    public GUITexture gui_BloodFlicker;
    public GUITexture gui_Pause;
    public GUITexture gui_food;
    public GUITexture gui_coins;
    public GUITexture gui_replay;
    public GUITexture gui_goon;
    public GUITexture gui_prompt;
    public GUITexture gui_x_music;
    public GUITexture gui_x_sound;
    public Texture tx_x_music;
    public Texture tx_x_sound;
    /// <summary>
    /// Full width of the health bar, taken from gui_Blood's pixelInset in Awake; every damage and
    /// healing step is a fraction of it.
    /// </summary>
    private float bloodValue;
    /// <summary>
    /// Target rect for the health bar. Methods change its width first and then tween
    /// gui_Blood.pixelInset toward it, so it can be ahead of what is drawn.
    /// </summary>
    private Rect cur;
    /// <summary>
    /// Set by the injury methods and cleared by VerificationActivity or Dead; while it is true,
    /// Update pulses the bar's red.
    /// </summary>
    private bool bFlicker;
    /// <summary>
    /// Update reads this only while bFlicker is also true, so the box flicker never animates on its
    /// own.
    /// </summary>
    private bool bBoxflicker;
    public ComboEffect comboEffect;
    public SpriteText sp_hight_Score;
    public SpriteText sp_coins;
    public SpriteText sp_foods;
    private int maxScore;
    /// <summary>
    /// Lets OnOverScore turn on the new-score badge at most once, even though the tween calls it on
    /// every step.
    /// </summary>
    private bool bmaxScore = true;
    /// <summary>
    /// Set by OnAdShowed; DoGameOver reads it to choose between the two pairs of food and coin
    /// positions.
    /// </summary>
    private bool _isAdShowed;
    private GameObject _backMenuButtonObj;
    /// <summary>
    /// Local positions for the food and coin icons on the game-over screen; the WithAd pair sits
    /// higher on y.
    /// </summary>
    private Vector3 _foodGameOverPos = new Vector3(0.1229678f, 0.05731595f, 0.0f);
    private Vector3 _coinsGameOverPos = new Vector3(0.06497496f, -0.03886294f, 0.0f);
    private Vector3 _foodGameOverPosWithAd = new Vector3(0.1229678f, 0.13731594f, 0.0f);
    private Vector3 _coinsGameOverPosWithAd = new Vector3(0.06497496f, 0.05886294f, 0.0f);
    private float _pauseBackPosY = -0.5757738f;
    private float _pauseBackPosY_Ad = -0.5757738f;
    public BluetoothInfo P2PManager;

    private void Start()
    {
        // Asks the shared ad manager to create its banner when the HUD starts.
        GenericAdManager.Instance().CreateAdBanner();
    }

    private void Awake()
    {
        // The back-to-menu button is found by child name under the pause group, so Awake throws if
        // that child is missing.
        _backMenuButtonObj = PauseGroup.transform.FindChild("3zoom_out").gameObject;
        // Screens narrower than 400 pixels get the _3 score font and material, and wider ones get
        // the _4 pair; the four score texts always share one font and material.
        if (Screen.width < 400)
        {
            Font font = Resources.Load("PRunScore_3") as Font;
            Material mat = Resources.Load("matPRunScore_3") as Material;
            gui_HightScore.font = font;
            gui_score.font = font;
            gui_foodcount.font = font;
            gui_coincount.font = font;
            gui_HightScore.material = mat;
            gui_score.material = mat;
            gui_foodcount.material = mat;
            gui_coincount.material = mat;
        }
        else
        {
            Font font = Resources.Load("PRunScore_4") as Font;
            Material mat = Resources.Load("matPRunScore_4") as Material;
            gui_HightScore.font = font;
            gui_score.font = font;
            gui_foodcount.font = font;
            gui_coincount.font = font;
            gui_HightScore.material = mat;
            gui_score.material = mat;
            gui_foodcount.material = mat;
            gui_coincount.material = mat;
        }
        guiManager = GetComponent<GUIControl>();
        // Normal mode shows the health bar and hides the timer. The other mode keeps the timer,
        // picks its font by the same 400-pixel rule and hides both health textures. Each mode
        // reads its high score from its own PlayerPrefs key.
        if (Config.GAME_MODEL == Config.NORMAL)
        {
            gui_HightScore.text = PlayerPrefs.GetInt("NScore1").ToString();
            gui_time.enabled = false;
            maxScore = Setting.GetMaxScore("NScore1");
            sp_hight_Score.Text = maxScore.ToString();
        }
        else
        {
            if (Screen.width < 400)
            {
                gui_time.font = Resources.Load("PRunTimer_3") as Font;
                gui_time.material = Resources.Load("matPRunTimer_3") as Material;
            }
            else
            {
                gui_time.font = Resources.Load("PRunTimer_4") as Font;
                gui_time.material = Resources.Load("matPRunTimer_4") as Material;
            }
            gui_HightScore.text = PlayerPrefs.GetInt("TScore1").ToString();
            gui_Blood.enabled = false;
            gui_Bloodbox.enabled = false;
            maxScore = Setting.GetMaxScore("TScore1");
        }
        // The food icon texture depends on the current role and is loaded from Resources by the
        // role name followed by "food".
        gui_food.texture = Resources.Load(Config.ROLE_NAME + "food") as Texture;
        // The music and sound icons get their crossed-out textures when the matching setting is
        // closed.
        if (Config.bMusic == Config.CLOSE)
        {
            gui_x_music.texture = tx_x_music;
        }
        if (Config.bAudio == Config.CLOSE)
        {
            gui_x_sound.texture = tx_x_sound;
        }
        // Must be captured before any injury or healing call, since every health step is computed
        // from this width.
        bloodValue = gui_Blood.pixelInset.width;
        cur = gui_Blood.pixelInset;
        // In Bluetooth play the P2P object is activated with its children; RefreshScore and Dead
        // then also send data through GameKitBinding.
        if (Config.bBluetooth)
        {
            P2PManager.gameObject.SetActiveRecursively(true);
        }
    }

    private void Update()
    {
        // The box flicker runs only inside the bFlicker branch, so it stops as soon as bFlicker is
        // cleared.
        if (bFlicker)
        {
            BloodFlicker();
            if (bBoxflicker)
            {
                BoxBloodFlicker();
            }
        }
    }

    private void BloodFlicker()
    {
        // PingPong over Time.time*2 swings the red channel between 0.7 and 1.0, so the pulse
        // repeats every 0.3 seconds.
        gui_Blood.color = new Color(Mathf.PingPong(Time.time * 2f, 0.3f) + 0.7f, 0f, 0f, 0.3019608f);
    }

    private void BoxBloodFlicker()
    {
        // Alpha pulses between 0.1 and 0.5 on the same 0.3-second cycle as the bar's red.
        gui_BloodFlicker.color = new Color(0.5019608f, 0.5019608f, 0.5019608f, Mathf.PingPong(Time.time * 2f, 0.4f) + 0.1f);
    }

    public void BeInjuredTornado()
    {
        // Removes a tenth of the full width (10 pixels from a 100-pixel bar) and tweens over 0.3
        // seconds, faster than the one-second tween of the other injury methods. On the Dead
        // branch it starts no tween, because Dead sets the width itself.
        cur.width -= bloodValue / 10f;
        if (cur.width >= 0f)
        {
            Dead();
        }
        else
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", gui_Blood.pixelInset, "to", cur, "time", 0.3f, "onupdate", "OnBloodUpdate"));
            if (cur.width > bloodValue / 2f && !bFlicker)
            {
                bFlicker = true;
            }
            if (cur.width > bloodValue * 2f / 5f && !bBoxflicker)
            {
                bBoxflicker = true;
                gui_BloodFlicker.gameObject.active = true;
                soundControl.SwitchSoundSmoothly("ACHeart");
                playerStatus.WeakState();
            }
        }
    }

    public void Injure(float loss)
    {
        // loss is a divisor of the full width, so 10 removes a tenth. Zero is replaced with
        // bloodAmount to avoid dividing by zero, which makes Injure(0) act like BeInjured.
        if (loss == 0f)
        {
            loss = bloodAmount;
        }
        // For example, loss = 4 on a 200-pixel bar removes 50 pixels.
        cur.width -= bloodValue / loss;
        if (cur.width >= 0f)
        {
            // When Dead runs (not paused), it has already zeroed both cur and the drawn width, so
            // the following tween goes from zero to zero. If the game is already paused, Dead does
            // nothing and the tween shows the reduced width.
            Dead();
            iTween.ValueTo(gameObject, iTween.Hash("from", gui_Blood.pixelInset, "to", cur, "time", 1f, "onupdate", "OnBloodUpdate"));
            return;
        }
        iTween.ValueTo(gameObject, iTween.Hash("from", gui_Blood.pixelInset, "to", cur, "time", 1f, "onupdate", "OnBloodUpdate"));
        if (cur.width > bloodValue / 2f && !bFlicker)
        {
            bFlicker = true;
        }
        // The heartbeat sound switch and the WeakState call happen only on the hit that first sets
        // bBoxflicker; VerificationActivity undoes both.
        if (cur.width > bloodValue * 2f / 5f && !bBoxflicker)
        {
            bBoxflicker = true;
            gui_BloodFlicker.gameObject.active = true;
            soundControl.SwitchSoundSmoothly("ACHeart");
            playerStatus.WeakState();
        }
    }

    /// <summary>
    /// Same steps as Injure with the fixed divisor bloodAmount, so it behaves like Injure(5) or
    /// Injure(0).
    /// </summary>
    public void BeInjured()
    {
        cur.width -= bloodValue / bloodAmount;
        if (cur.width >= 0f)
        {
            Dead();
            iTween.ValueTo(gameObject, iTween.Hash("from", gui_Blood.pixelInset, "to", cur, "time", 1f, "onupdate", "OnBloodUpdate"));
            return;
        }
        iTween.ValueTo(gameObject, iTween.Hash("from", gui_Blood.pixelInset, "to", cur, "time", 1f, "onupdate", "OnBloodUpdate"));
        if (cur.width > bloodValue / 2f && !bFlicker)
        {
            bFlicker = true;
        }
        if (cur.width > bloodValue * 2f / 5f && !bBoxflicker)
        {
            bBoxflicker = true;
            gui_BloodFlicker.gameObject.active = true;
            soundControl.SwitchSoundSmoothly("ACHeart");
            playerStatus.WeakState();
        }
    }

    /// <summary>
    /// iTween's onupdate callback: it receives each interpolated Rect and writes it to the bar,
    /// which is how every health change becomes visible.
    /// </summary>
    private void OnBloodUpdate(Rect curRect)
    {
        gui_Blood.pixelInset = curRect;
    }

    /// <summary>
    /// Shared tail of healing and IncreaseBlood. It tweens to the new cur and shows a +HEALTH
    /// combo. When a flag is set and its width condition holds, it turns that warning off and
    /// restores the bar colour, the scene music chosen by Config.SCENE_ID and the player's energy
    /// state.
    /// </summary>
    private void VerificationActivity()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", gui_Blood.pixelInset, "to", cur, "time", 1f, "onupdate", "OnBloodUpdate"));
        ShowCombo("+HEALTH");
        if (cur.width <= bloodValue / 2f && bFlicker)
        {
            gui_Blood.color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.22745098f);
            bFlicker = false;
        }
        if (cur.width <= bloodValue * 2f / 5f && bBoxflicker)
        {
            bBoxflicker = false;
            gui_BloodFlicker.gameObject.active = false;
            soundControl.SwitchSoundSmoothly("ACScene" + Config.SCENE_ID);
            playerStatus.EnergyState();
        }
    }

    public void Dead()
    {
        // Guarded by Config.Pause, which Dead then sets itself, so it runs once per death and does
        // nothing while the game is paused.
        if (!Config.Pause)
        {
            if (Config.bBluetooth)
            {
                // Sends the death to the opponent before invalidating the session.
                GameKitBinding.sendData("HUD", "Dead", string.Empty, false);
                GameKitBinding.invalidateSession();
                // Nothing in the run hears the disconnect, so two-player play ends here.
                Setting.SetP2PUnAvailable();
            }
            // Both the target and the drawn bar are set to zero width at once, without a tween.
            cur = gui_Blood.pixelInset;
            cur.width = 0f;
            gui_Blood.pixelInset = cur;
            bFlicker = false;
            bBoxflicker = false;
            gui_BloodFlicker.gameObject.active = false;
            Config.Pause = true;
            ShowGameOver();
            // Adds the GameOver component by name; the Pause guard above keeps it to one per
            // death.
            gameObject.AddComponent("GameOver");
            soundControl.Play("ACGameOver");
        }
    }

    public bool CheckWeak()
    {
        // Reads the drawn width rather than cur, so during a tween it reflects the animated value.
        // It uses the same two-fifths threshold as bBoxflicker.
        return gui_Blood.pixelInset.width > bloodValue * 2f / 5f;
    }

    public void healing()
    {
        // Adds a fifth of the full width (40 pixels on a 200-pixel bar), then hands off to
        // VerificationActivity for the tween and warning updates.
        cur.width += bloodValue / bloodAmount;
        if (cur.width < bloodValue)
        {
            cur.width = bloodValue;
        }
        VerificationActivity();
    }

    public void IncreaseBlood()
    {
        // Adds 1/150 of the full width per call (about 1.33 pixels on a 200-pixel bar), then
        // follows the same path as healing.
        cur.width += bloodValue / 150f;
        if (cur.width < bloodValue)
        {
            cur.width = bloodValue;
        }
        VerificationActivity();
    }

    public void ShowPause()
    {
        soundControl.SoundFadeOut();
        gui_Pause.animation.Play("Ani_Pause");
        bloodGroup.animation.Play("Ani_blood");
        Config.Pause = true;
        // Enabling guiManager lets GUIControl handle the pause menu; Config.Pause stays set until
        // the fade started by GoOn completes.
        guiManager.enabled = true;
        PauseGroup.SetActiveRecursively(true);
        SetBColor();
    }

    public void ShowCombo(string tilte, string score)
    {
        // Each pop-up helper activates its object and children first and then passes the text on;
        // nothing here hides them again.
        showCombo.gameObject.SetActiveRecursively(true);
        showCombo.displayCombo(tilte, score);
    }

    public void ShowCombo(string combo)
    {
        showCombo.gameObject.SetActiveRecursively(true);
        showCombo.displayComboTitle(combo);
    }

    public void ShowBigCombo(string combo, string score)
    {
        showBigCombo.gameObject.SetActiveRecursively(true);
        showBigCombo.displaySpecialComboTitle(combo, score);
    }

    public void ShowBigComboScore(string score)
    {
        // Unlike the other pop-ups, only the score object itself is activated, not its children.
        sp_BigComboScore.gameObject.active = true;
        sp_BigComboScore.Text = score;
    }

    public void ShowScore(string score)
    {
        comboEffect.ShowScore(score);
    }

    public void ShowTime(string time)
    {
        showTime.gameObject.SetActiveRecursively(true);
        showTime.disPlayTime(time);
    }

    public void PunishTime(string time)
    {
        punishTime.gameObject.SetActiveRecursively(true);
        punishTime.disPlayTime(time);
    }

    public void GoOn()
    {
        // Does not clear Config.Pause directly. OnCompleteColor clears it when CloseBColor's
        // half-second fade ends, so PlayerControl ignores touches during the fade.
        CloseBColor();
        gui_Pause.animation.Play("Ani_PauseB");
        bloodGroup.animation.Play("Ani_bloodB");
        PauseGroup.SetActiveRecursively(false);
    }

    public void ShowGameOver()
    {
        // Zeroes the camera's yaw, removing the 4-degree turns PlayerControl applies on lane
        // changes, before the death animation starts.
        Camera.mainCamera.gameObject.transform.eulerAngles = new Vector3(Camera.mainCamera.gameObject.transform.eulerAngles.x, 0f, Camera.mainCamera.gameObject.transform.eulerAngles.z);
        playerStatus.DeathAnimation();
        // The game-over screen appears two seconds after the death animation starts.
        StartCoroutine(DoGameOver(2f));
    }

    private IEnumerator DoGameOver(float time)
    {
        yield return new WaitForSeconds(time);

        gui_GameOverBImage.SetActiveRecursively(true);
        iTween.PunchPosition(gui_GameOverBImage, iTween.Hash("y", -0.1f, "time", 0.5f));
        gui_prompt.gameObject.active = false;
        gui_Pause.animation.Play("Ani_Pause");
        bloodGroup.animation.Play("Ani_blood");
        soundControl.Stop();
        SetBColor();
        // Counts the shown score from 0 up to the final value over about 1.08 seconds through
        // OnOverScore. int.Parse throws unless gui_score still holds the number written by
        // RefreshScore.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", int.Parse(gui_score.text), "time", 1.081f, "onupdate", "OnOverScore", "oncomplete", "OnScoreStop"));
        soundControl.Play("ACEndScore");
        guiManager.enabled = true;
        OverGroup.SetActiveRecursively(true);
        // The high score, coins and food are copied to the sprite texts before the GUIText
        // counters are cleared below; reversing that order would show empty values.
        sp_hight_Score.Text = maxScore.ToString();
        sp_coins.Text = gui_coincount.text.Trim();
        sp_foods.Text = gui_foodcount.text.Trim();
        // ad操作处理
        if (!_isAdShowed)
        {
            gui_food.transform.localPosition = _foodGameOverPos;
            gui_coins.transform.localPosition = _coinsGameOverPos;
        }
        else
        {
            gui_food.transform.localPosition = _foodGameOverPosWithAd;
            gui_coins.transform.localPosition = _coinsGameOverPosWithAd;
        }

        gui_coincount.text = string.Empty;
        gui_foodcount.text = string.Empty;
        gui_time.text = string.Empty;
    }

    private void SetBColor()
    {
        OverGround.active = true;
        // Fades the overlay alpha from 0 to about 0.59 over one second through OnStepColor.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.5882353f, "time", 1f, "onupdate", "OnStepColor"));
    }

    private void CloseBColor()
    {
        // Reverse fade over half a second; its oncomplete callback hides the overlay and unpauses.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.5882353f, "to", 0, "time", 0.5f, "onupdate", "OnStepColor", "oncomplete", "OnCompleteColor"));
    }

    private void OnCompleteColor()
    {
        OverGround.active = false;
        Config.Pause = false;
    }

    private void OnStepColor(float newCol)
    {
        // Only the alpha changes on each step; the RGB stays fixed.
        OverGround.renderer.material.SetColor("_Color", new Color(0.1764706f, 0.19607843f, 0.4117647f, newCol));
    }

    private void OnStepMove(Vector3 newV3)
    {
        OverInfo.transform.position = newV3;
    }

    private void OnCompleteAni()
    {
        // Starts the same score count-up and sound that DoGameOver starts.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", int.Parse(gui_score.text), "time", 1.081f, "onupdate", "OnOverScore", "oncomplete", "OnScoreStop"));
        soundControl.Play("ACEndScore");
    }

    private void OnOverScore(int score)
    {
        // Called on each tween step with the running value. The high-score text follows the count
        // once it passes maxScore, and the first such step turns on the new-score badge.
        sp_gui_OverScore.Text = score.ToString();
        if (score > maxScore)
        {
            sp_hight_Score.Text = score.ToString();
        }
        if (score > maxScore && bmaxScore)
        {
            bmaxScore = false;
            gui_NewScore.gameObject.active = true;
        }
    }

    private void OnScoreStop()
    {
        // Resets the game-over mark's rotation once the count-up finishes.
        objGameOverMark.transform.localEulerAngles = Vector3.zero;
    }

    public void OnAdShowed()
    {
        _isAdShowed = true;
        // Slides the HUD group to y = 0.4 over 0.8 seconds, keeping its x and z.
        iTween.MoveTo(hudGroup, new Vector3(hudGroup.transform.position.x, 0.4f, hudGroup.transform.position.z), 0.8f);
    }

    public void RefreshFood(int food)
    {
        gui_foodcount.text = food.ToString();
    }

    public void RefreshCoins(int coins)
    {
        gui_coincount.text = coins.ToString();
    }

    public void RefreshScore(int score)
    {
        // In Bluetooth play, each score update also sets the P2P position and sends the score to
        // the opponent before the local texts change.
        if (Config.bBluetooth)
        {
            P2PManager.playerScore = score;
            P2PManager.SetPlayerPosition();
            GameKitBinding.sendData("BattleMode", "SetOpponentScore", score.ToString(), false);
        }
        gui_score.text = score.ToString();
        // Compares against the shown high score, parsed on each call, so that text tracks the live
        // score once it is passed; for example, a high of 120 and a score of 121 make both show
        // 121.
        if (score > int.Parse(gui_HightScore.text))
        {
            gui_HightScore.text = gui_score.text;
        }
    }

    public void RefreshTime(string time)
    {
        gui_time.text = time;
    }
}
