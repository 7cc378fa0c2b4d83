/*
 * Drives the player character in a runner game. Awake loads the role model, its clothes and the
 * prop objects, and each unpaused FixedUpdate runs the flicker colour cycle, then the tornado
 * flight or the jump arc, then the armor shock wave. Pickup and hazard methods are called from
 * outside. They set a shared status of None, Armor or Flicker, swap the run and jump animation
 * names, show a prop and raise groundControl.addition_speed. Each power-up starts a timed
 * coroutine that ends in yieldFlicker, which after 1.2 seconds returns to None and calls
 * StopFlicker to restore colour and hide the prop. Damage goes through BeInjured into the
 * normal-mode or timer-mode handler chosen in Awake.
 */
using System.Collections;

using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
    /// <summary>
    /// None is the vulnerable state. Armor, set by power-ups and the tornado, turns box hits into
    /// score. Flicker is the short recovery window after a power-up ends or a hit lands.
    /// </summary>
    enum Status
    {
        None,
        Armor,
        Flicker,
    }

    void Awake()
    {
        // Music and model are picked by appending Config IDs to resource names, so SCENE_ID 5
        // plays "ACScene5".
        soundControl.PlayLoopMusic("ACScene" + Config.SCENE_ID);
        Role = Instantiate(Resources.Load("Player0" + Config.ROLE_ID)) as GameObject;
        Role.transform.parent = objBody.transform;
        Role.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // The model's starting colour is saved so StopFlicker can restore it after flicker or bomb
        // tinting.
        role_color = Role.renderer.material.GetColor("_Color");

        int count = Setting.GetClothesCount(Config.ROLE_NAME);
        // Children 1 to count of the role are clothing pieces, and child 0 is never touched. A
        // piece is shown when its status is 2 and hidden for any other value.
        for (int i = 1; i < count + 1; i++)
        {
            if(Setting.GetClothesStatus(Config.ROLE_NAME,i) == 2)
            {
                Role.transform.GetChild(i).gameObject.active = true;
            }else
            {
                Role.transform.GetChild(i).gameObject.active = false;
            }
        }

        objBroom = GameObject.Find("huaban:saoba");
        objSkateboard = GameObject.Find("huaban:huaban");
        objUmbrella = GameObject.Find("umbrella1");
        objMotorcycle = GameObject.Find("motor1:motor:polySurface21");

        // spProps starts as the broom so that StopFlicker and yieldFlicker, which always hide
        // spProps, have an object before any prop is picked up.
        spProps = objBroom;
        objBroom.active = false;
        objSkateboard.active = false;
        objUmbrella.active = false;
        objMotorcycle.active = false; 

        // The handler is fixed here once, so a later change of Config.GAME_MODEL does not change
        // how BeInjured behaves.
        if (Config.GAME_MODEL == Config.NORMAL)
        {
            modelDelegate = BeInjuredNormal;
        }else
        {
            modelDelegate = BeInjuredTimer;
        }
        
    }

    /// <summary>
    /// This is the height below which a rising jump keeps climbing, and also the lift applied by
    /// OnSpecialEffectStart.
    /// </summary>
    private const float check_shadow_size = 0.4f;
    private const float V_Y = 1.5f;

    /// <summary>
    /// Acts as the flicker direction flag: 200 while brightening, 80 while darkening.
    /// </summary>
    private int color_limit = 200;
    private float color_offset;
    private float v_y = 0.3f;
    private float a_y = 0.9f;

    public SoundControl soundControl;
    public BoxControl boxManager;
    public GroundControl groundControl;

    private bool bGround = true;
    private Color role_color;

    private float ani_speed = 2f;
    public EffectManager effectManager;
    public GameObject Role_shadow;

    public HUD hud;

    GameObject objBroom;
    GameObject objSkateboard;
    GameObject objMotorcycle;
    GameObject objUmbrella;

    private GameObject Role;
    private float groundPosY;

    private float shockParameter = 0.8f;
    private int intDirection = 1;
    public GameObject objShockWave;
    /// <summary>
    /// Extra z scale for the shock wave. Vehicle pickups set it and StopFlicker clears it.
    /// </summary>
    private float peak = 0;

    /// <summary>
    /// The order is flicker colour, then movement, then shock wave, and the whole step is skipped
    /// while Config.Pause is set.
    /// </summary>
    void FixedUpdate()
    {
        if (!Config.Pause)
        {
            Flicker();
            Fly();
            ShockWave();
        }
    }

    /// <summary>
    /// The first Armor frame shows the wave and picks a random spin direction. Each frame it then
    /// spins at 300 degrees per second and pulses its scale between 0.8 and 1.1, with peak added on
    /// z. With the motorcycle's peak of 2.5, z runs from 3.3 to 3.6. Leaving Armor hides it.
    /// </summary>
    private void ShockWave()
    {
        if (status == Status.Armor)
        {
            if (!objShockWave.active)
            {
                objShockWave.active = true;
                if (Random.value > 0.5f)
                {
                    intDirection = 1;
                }
                else
                {
                    intDirection = -1;
                }
            }

            if (objShockWave.active)
            {
                objShockWave.transform.Rotate(intDirection * Vector3.forward * Time.deltaTime * 300);

                shockParameter = Mathf.PingPong(Time.time, 0.3f) + 0.8f;
                objShockWave.transform.localScale = new Vector3(shockParameter, shockParameter, shockParameter + peak);
            }
        }else
        {
            if(objShockWave.active)
            {
                objShockWave.active = false;
            }
        }
    }

    public void GamePasue()
    {
        // The pause screen is shown only when Config.bBluetooth is off.
        if(!Config.bBluetooth)
            hud.ShowPause();
    }

    private void SpecialEffect()
    {
        // While bSEffect is set, objBody spins about the z axis through its own position at 100
        // degrees per second.
        if (bSEffect)
            objBody.transform.RotateAround(new Vector3(objBody.transform.position.x, objBody.transform.position.y, objBody.transform.position.z), Vector3.forward, Time.deltaTime * 100);
    }

    private void OnSpecialEffectStart()
    {
        objBody.transform.position = new Vector3(objBody.transform.position.x, objBody.transform.position.y + check_shadow_size, objBody.transform.position.z);
    }

    private void OnSpecialEffectEnd()
    {
        // Snaps the body to the world origin rather than undoing the lift from
        // OnSpecialEffectStart.
        objBody.transform.position = new Vector3(0, 0, 0);
    }

    public GameObject objBody;
    private bool bFly;
    /// <summary>
    /// Counts the ground bounces left in a tornado flight. It starts at 5 and is reset when the
    /// flight ends.
    /// </summary>
    private int attenuation = 5;

    void Fly()
    {
        if(bFly)
        {
            objBody.transform.Rotate(Vector3.up * Time.deltaTime * 500, Space.World);
            // The bounce peak is 4 - attenuation * 0.2, so it grows as bounces are used up: 3.0 at
            // 5, then 3.2, up to 3.8 at 1.
            transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time * 5, 4 - attenuation * 0.2f), transform.position.z);

            // Every frame spent below 0.1 counts as a bounce, with a sound and tornado damage. At
            // zero the body is upright again, the turnaround is cancelled, flight ends, flicker
            // starts and touch input returns.
            if (transform.position.y < 0.1f)
            {
                attenuation--;
                soundControl.Play("ACHitGround");
                hud.BeInjuredTornado();
                if (attenuation == 0)
                {
                    objBody.transform.eulerAngles = new Vector3(0,0,0);
                    CancelInvoke("TurnArroundBack");
                    bFly = false;
                    StartCoroutine(yieldFlicker());
                    Config.bTouch = true;
                    attenuation = 5;
                }
            }
        }else
        {
            Jump();
        }
    }

    void Jump()
    {
        // v_y is lowered every frame, but the height below is set by Lerp, not by v_y.
        v_y -= a_y;

        // While the umbrella is held, height is pinned at 0.38 and the jump arc is skipped.
        if(bEatUmbralla)
        {
            transform.position = new Vector3(transform.position.x, 0.38f, transform.position.z);
            return;
        }

        // On the ground there is a small bob between 0 and 0.05.
        if (bGround)
        {
            transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time / 10, 0.05f), transform.position.z);
        }
        else if (transform.position.y < check_shadow_size && bUp)
        {
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, 0.43f, Time.deltaTime * 5), transform.position.z);
        }
        else
        {
            bUp = false;
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, -0.2f, Time.deltaTime * 5), transform.position.z);
            // Falling lerps toward -0.2. Once below groundPosY, the player lands: run plays,
            // bGround and bUp are set again, and height snaps to groundPosY.
            if (transform.position.y < groundPosY)
            {
                PlayAnimationRun();
                v_y = 0;
                bGround = true;
                bUp = true;
                transform.position = new Vector3(transform.position.x, groundPosY, transform.position.z);
            }
        }
    }

    private bool bUp = true;
    private bool bSEffect = true;

    /// <summary>
    /// Only a vulnerable and weak player gets a random clip. Random.Range with ints excludes the
    /// upper bound, so it picks jump1 to jump3. Any other case uses the current jump name.
    /// </summary>
    private void PlayAnimationJump()
    {
        if(status == Status.None)
        {
            if(hud.CheckWeak())
            {
                PlayAnimation("jump" + Random.Range(1,4).ToString(), ani_speed);
            }else
            {
                PlayAnimation(Ani_Str_Jump, ani_speed);
            }
        }else
        {
            PlayAnimation(Ani_Str_Jump, ani_speed);
        }
        
    }

    /// <summary>
    /// These names are swapped by power-ups and by WeakState and EnergyState, and yieldFlicker
    /// resets them.
    /// </summary>
    private string Ani_Str_Run = "run";
    private string Ani_Str_Jump = "jump1";

    private void PlayAnimationRun()
    {
        PlayAnimation(Ani_Str_Run, ani_speed);
    }

    public void WeakState()
    {
        Ani_Str_Run = "irun";
        Ani_Str_Jump = "ijump";
        // Run restarts only when grounded, so a playing jump clip is not cut off.
        if (bGround)
            PlayAnimationRun();
    }

    public void EnergyState()
    {
        // Only the run name is restored here. The jump name stays as it is until yieldFlicker
        // resets it.
        Ani_Str_Run = "run";
        if(bGround)
            PlayAnimationRun();
    }

    void PlayAnimation(string name , float speed)
    {
        Role.animation.Play(name);
        Role.animation[name].speed = speed;
    }

    public void ChangeJump()
    {
        // Taps are ignored while flying or holding the umbrella.
        if(!bFly && !bEatUmbralla)
        {
            if (bGround)
            {
                bUp = true;
                soundControl.Play("ACJump");

                PlayAnimationJump();

                bGround = false;
                v_y = V_Y;
                transform.position = new Vector3(transform.position.x, groundPosY, transform.position.z);
            }
            else
            {
                // A tap in the air ends the rise early; Jump then starts falling.
                bUp = false;
            }
        }
    }

    /// <summary>
    /// color_offset moves 500 units per second. It brightens until it passes 200, then darkens
    /// until it drops below 80, and so on. At 50 frames per second each step is 10. The grey
    /// applied to the model is color_offset / 255.
    /// </summary>
    void Flicker()
    {
        if (status == Status.Flicker)
        {
            if (color_limit == 80)
            {
                if ((color_offset -= Time.deltaTime * 500) < 80)
                {
                    color_limit = 200;
                }
            }
            else
            {
                if ((color_offset += Time.deltaTime * 500) > 200)
                {
                    color_limit = 80;
                }
            }

            Role.renderer.material.SetColor("_Color", new Color(color_offset / 255, color_offset / 255, color_offset / 255, 1));
        }
    }

    /// <summary>
    /// Undoes the ice slow-motion if it is active. Time scale goes back to 1, fog and snow are
    /// turned off, and the music switches to the heartbeat if the player is weak (which also
    /// cancels the turnaround) or else to the scene track. Touch input is re-enabled every time.
    /// </summary>
    private void StatusJudge()
    {
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
            RenderSettings.fog = false;
            effectManager.CloseSnow();

            if (hud.CheckWeak())
            {
                soundControl.SwitchSoundSmoothly("ACHeart");
                objBody.transform.eulerAngles = new Vector3(0, 0, 0);
                CancelInvoke("TurnArroundBack");
            }else
            {
                soundControl.SwitchSoundSmoothly("ACScene" + Config.SCENE_ID);
            }

        }

        Config.bTouch = true;
    }

    private bool _isDead;
    /// <summary>
    /// Ends every timed effect, but leaves status to the caller. StopAllCoroutines also cancels any
    /// pending power-up end, flicker, ice, drum or bomb-tint coroutine.
    /// </summary>
    void StopFlicker()
    {
        StatusJudge();

        StopAllCoroutines();
        spProps.active = false;

        peak = 0;
        bEatUmbralla = false;

        // After death the material keeps whatever colour it has.
        if (!_isDead)
            Role.renderer.material.SetColor("_Color", role_color);
    }

    private void GameOver()
    {
        Config.Pause = true;
        // The component is added by its type name.
        gameObject.AddComponent("GameOver");
    }

    /// <summary>
    /// StatusJudge runs before the mode handler, so a hit during ice slow-motion ends the
    /// slow-motion first.
    /// </summary>
    void BeInjured()
    {
        effectManager.EffectBox(transform.position);
        StatusJudge();
        modelDelegate();
    }

    /// <summary>
    /// Set while the body faces backwards after a hit, so further hits do not start another turn.
    /// </summary>
    bool _isTurningArround = false;
    /// <summary>
    /// In timer mode, each armored hit awards 10 more seconds than the last one. The run resets
    /// after 5 seconds without such a hit.
    /// </summary>
    const int DEFAULT_AWARD_TIME = 10;
    int _lastAwardedTime = 0;
    
    private delegate void modelHandler();
    private modelHandler modelDelegate;

    /// <summary>
    /// Tweens the body from plus or minus 180 degrees back to zero over 0.5 seconds through
    /// OnStepRotate. The sign is chosen at random, separately from the outward turn.
    /// </summary>
    void TurnArroundBack()
    {
        _isTurningArround = false;
        float angle = Random.value < 0.5f ? 180 : -180;
        iTween.ValueTo(gameObject, iTween.Hash("from", new Vector3(0, angle, 0), "to", Vector3.zero, "time", 0.5f, "onupdate", "OnStepRotate"));
    }

    /// <summary>
    /// While armored or flickering, a box adds score and health. Otherwise the player starts
    /// flickering, loses the combo and takes damage. If not weak, the body also turns to face
    /// backwards for 5 seconds.
    /// </summary>
    void BeInjuredNormal()
    {
        if (status == Status.Armor)
        {
            SendMessage("CollisionAddScore", 1);
            hud.IncreaseBlood();
            return;
        }
        else if (status == Status.Flicker)
        {
            SendMessage("CollisionAddScore", 1);
            hud.IncreaseBlood();
            return;
        }

        StartCoroutine(yieldFlicker());
        SendMessage("InterruptCombo");
        
        hud.BeInjured();

        if (hud.CheckWeak() == false && !_isTurningArround)
        {
            _isTurningArround = true;
            CancelInvoke("TurnArroundBack");

            float angle = Random.value < 0.5f ? 180 : -180;
            iTween.ValueTo(gameObject, iTween.Hash("from", Vector3.zero, "to", new Vector3(0, angle, 0), "time", 0.5f, "onupdate", "OnStepRotate"));
            
            Invoke("TurnArroundBack", 5);
        }
    }
    
    void ClearAwardTimeCombo()
    {
        _lastAwardedTime = 0;
    }
    
    /// <summary>
    /// While armored, consecutive hits within 5 seconds award 10, then 20, then 30 seconds, and so
    /// on. Every other hit costs 300 and breaks the combo. Flicker only prevents a new flicker from
    /// being started; the penalty still applies.
    /// </summary>
    void BeInjuredTimer()
    {
        if (status == Status.Armor)
        {
            CancelInvoke("ClearAwardTimeCombo");
            Invoke("ClearAwardTimeCombo", 5);
            _lastAwardedTime += DEFAULT_AWARD_TIME;
            
            SendMessage("AwardTime", _lastAwardedTime);
            SendMessage("CollisionAddScore", 1);
            return;
        }
        
        if (status != Status.Flicker)
        {
            StartCoroutine(yieldFlicker());
        }
        
        SendMessage("PunishTime", 300);
        SendMessage("InterruptCombo");
        
        if (hud.CheckWeak() == false && !_isTurningArround)
        {
            _isTurningArround = true;
            CancelInvoke("TurnArroundBack");
            
            float angle = Random.value < 0.5f ? 180 : -180;
            iTween.ValueTo(gameObject, iTween.Hash("from", Vector3.zero, "to", new Vector3(0, angle, 0), "time", 0.5f, "onupdate", "OnStepRotate"));
            
            Invoke("TurnArroundBack", 5);
        }
    }

    /// <summary>
    /// The model is shown black for 0.7 seconds in every case. In normal mode the damage is 7.5
    /// while armored or flickering and 2.5 otherwise. In timer mode, armor or flicker costs 500
    /// with status kept, while a vulnerable player costs 900, starts flickering and loses the
    /// combo.
    /// </summary>
    public void HittedBomb()
    {
        soundControl.Play("ACEatB");
        StartCoroutine(yieldHitBoom());

        if (Config.GAME_MODEL == Config.NORMAL)
        {
            effectManager.EffectBomb(transform.position);
            if (status == Status.Armor || status == Status.Flicker)
                hud.Injure(7.5f);
            else
                hud.Injure(2.5f);
        }else
        {
            effectManager.EffectBomb(transform.position);
            if (status == Status.Armor || status == Status.Flicker)
            {
                SendMessage("PunishTime", 500);
                return;
            }
            StartCoroutine(yieldFlicker());
            SendMessage("PunishTime", 900);
            SendMessage("InterruptCombo");
        }

        
    }

    public void HittedBox()
    {
        // BeInjured calls StatusJudge again. By then time scale is 1, so the second call only
        // re-enables touch.
        StatusJudge();

        soundControl.Play("ACCollision");
        BeInjured();
    }

    /// <summary>
    /// When the player is not weak, the eating clip replaces both run and jump. The backwards turn
    /// is cancelled, and the player gets 4 seconds of armor at +2 speed.
    /// </summary>
    public void HitHamburger()
    {
        if (hud.CheckWeak() == false)
        {
            Ani_Str_Jump = "EatH";
            Ani_Str_Run = "EatH";
            PlayAnimationRun();
        }

        objBody.transform.eulerAngles = new Vector3(0, 0, 0);
        CancelInvoke("TurnArroundBack");

        soundControl.Play("ACEatHam");
        hud.ShowCombo("BURGER");
        effectManager.EffectFollow();

        // Status is set before StopFlicker. StopFlicker stops any running yieldFlicker, which
        // would otherwise set status back to None.
        status = Status.Armor;
        StopFlicker();

        StartCoroutine(yieldHamburger());

        groundControl.addition_speed = 2;
    }

    private IEnumerator yieldHamburger()
    {
        // When the timer ends, flicker starts and hides the follow effect. Speed returns to
        // normal.
        yield return new WaitForSeconds(4.0f);
        StartCoroutine(yieldFlicker());
        effectManager.CloseFollow();

        groundControl.addition_speed = 0;
    }

    public void HitBread()
    {
        soundControl.Play("ACEatHam");
        hud.ShowCombo("BREAD");
        effectManager.EffectFollow();

        status = Status.Armor;

        StopFlicker();
        StartCoroutine(yieldBread());

        // Random.Range with ints gives 1 to 3, so the boost is 0.5, 1.0 or 1.5.
        groundControl.addition_speed = Random.Range(1, 4) * 0.5f;
    }

    private IEnumerator yieldBread()
    {
        yield return new WaitForSeconds(4.0f);
        StartCoroutine(yieldFlicker());
        groundControl.addition_speed = 0;

        effectManager.CloseFollow();
    }

    /// <summary>
    /// Milk, chocolate and fries all follow the hamburger pattern, each with 3 seconds of armor.
    /// The boosts are +1.5, +1 and +0.5 respectively.
    /// </summary>
    public void HitMilk()
    {
        if (hud.CheckWeak() == false)
        {
            Ani_Str_Run = "EatMR";
            Ani_Str_Jump = "EatMJ";
            PlayAnimationRun();
        }

        soundControl.Play("ACDrinkMilk");
        hud.ShowCombo("MILK");

        status = Status.Armor;
        effectManager.EffectFollow();

        StopFlicker();
        StartCoroutine(yieldMilk());
        groundControl.addition_speed = 1.5f;
    }

    private IEnumerator yieldMilk()
    {
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(yieldFlicker());
        effectManager.CloseFollow();
        groundControl.addition_speed = 0;
    }

    public void HitChocolate()
    {
        if (hud.CheckWeak() == false)
        {
            Ani_Str_Run = "EatCR";
            Ani_Str_Jump = "EatCJ";
            PlayAnimationRun();
        }
        soundControl.Play("ACEatHam");
        hud.ShowCombo("CHOCOLATE");

        status = Status.Armor;
        StopFlicker();
        effectManager.EffectFollow();

        StartCoroutine(yieldChocolate());
        groundControl.addition_speed = 1;
    }

    private IEnumerator yieldChocolate()
    {
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(yieldFlicker());
        effectManager.CloseFollow();
        groundControl.addition_speed = 0;
    }

    public void HitFrenchFries()
    {
        if (hud.CheckWeak() == false)
        {
            Ani_Str_Run = "EatFR";
            Ani_Str_Jump = "EatFJ";
            PlayAnimationRun();
        }
        soundControl.Play("ACEatHam");
        hud.ShowCombo("FRIES");
        effectManager.EffectFollow();
        status = Status.Armor;

        StopFlicker();
        StartCoroutine(yieldFrenchFries());
        groundControl.addition_speed = 0.5f;
    }

    private IEnumerator yieldFrenchFries()
    {
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(yieldFlicker());
        effectManager.CloseFollow();
        groundControl.addition_speed = 0;
    }

    public void HitMedicalBox()
    {
        soundControl.Play("ACPickMeds");
        effectManager.EffectPickMeds(gameObject.transform);
        
        if (Config.GAME_MODEL == Config.NORMAL)
        {
            hud.healing();
        }else
        {
            SendMessage("AwardTime", 600);
        }
        
    }

    public void HitFood()
    {
        SendMessage("addFood");
        soundControl.Play("ACFood");
        effectManager.EffectPickFood(gameObject.transform);
    }

    public void HitBroom()
    {
        // Taking the broom again does not restart its clip, but the timer and effects still reset.
        // The prop is shown, peak 1.8 enlarges the shock wave, and armor lasts 6 seconds at +4
        // speed.
        if (Ani_Str_Jump != "EatBroom")
        {
            Ani_Str_Run = "EatBroom";
            Ani_Str_Jump = "EatBroom";
            PlayAnimationRun();
        }
        
        soundControl.Play("ACUIButton");
        hud.ShowCombo("BROOM");

        effectManager.EffectBroom(objBroom.transform);

        status = Status.Armor;
        StopFlicker();

        peak = 1.8f;
        spProps = objBroom;
        spProps.active = true;
        StartCoroutine(yieldBroom());
        groundControl.addition_speed = 4;
    }

    private IEnumerator yieldBroom()
    {
        yield return new WaitForSeconds(6.0f);
        StartCoroutine(yieldFlicker());
        groundControl.addition_speed = 0;
    }

    public void HitSkateboard()
    {
        // This works like the broom: 6 seconds at +4 speed, with shock-wave peak 1.
        if (Ani_Str_Jump != "EatSk")
        {
            Ani_Str_Run = "EatSk";
            Ani_Str_Jump = "EatSk";
            PlayAnimationRun();
        }
        
        soundControl.Play("ACUIButton");
        hud.ShowCombo("SKATEBOARD");

        effectManager.EffectSk(objSkateboard.transform);

        status = Status.Armor;
        StopFlicker();

        peak = 1f;
        spProps = objSkateboard;
        spProps.active = true;
        StartCoroutine(yieldSkateboard());
        groundControl.addition_speed = 4;
    }

    private IEnumerator yieldSkateboard()
    {
        yield return new WaitForSeconds(6.0f);
        StartCoroutine(yieldFlicker());
        groundControl.addition_speed = 0;
    }

    public void HitMotorcycie()
    {
        // This works like the broom: 9 seconds at +9 speed, with shock-wave peak 2.5 and no follow
        // effect.
        if (Ani_Str_Jump != "EatMo")
        {
            Ani_Str_Run = "EatMo";
            Ani_Str_Jump = "EatMo";
            PlayAnimationRun();
        }

        soundControl.Play("ACMotorB");
        hud.ShowCombo("MOTORBIKE");

        status = Status.Armor;
        StopFlicker();

        peak = 2.5f;
        spProps = objMotorcycle;
        spProps.active = true;
        StartCoroutine(yeildMotorcycie());
        groundControl.addition_speed = 9;
    }

    private IEnumerator yeildMotorcycie()
    {
        yield return new WaitForSeconds(9.0f);
        StartCoroutine(yieldFlicker());
        groundControl.addition_speed = 0;
    }

    /// <summary>
    /// The umbrella does not set Armor. For 3 seconds it pins the height at 0.38 and blocks jumps.
    /// bEatUmbralla is set after StopFlicker, because StopFlicker clears it.
    /// </summary>
    public void HitUmbrella()
    {
        if (Ani_Str_Jump != "EatUm")
        {
            Ani_Str_Run = "EatUm";
            Ani_Str_Jump = "EatUm";
            PlayAnimationRun();
        }

        soundControl.Play("ACEatUmb");
        hud.ShowCombo("UMBRELLA");

        StopFlicker();
        bEatUmbralla = true;
        spProps = objUmbrella;
        spProps.active = true;
        StartCoroutine(yeildUmbrella());
        groundControl.addition_speed = 1;
    }

    private IEnumerator yeildUmbrella()
    {
        yield return new WaitForSeconds(3.0f);
        bEatUmbralla = false;
        StartCoroutine(yieldFlicker());
        groundControl.addition_speed = 0;
    }

    public bool bEatUmbralla = false;
    private GameObject spProps;

    public void HittedTorndo()
    {
        // Armor protects the player during the flight, and touch input stays off until Fly counts
        // five bounces. The body is tipped 90 degrees on x.
        status = Status.Armor;
        bFly = true;
        objBody.transform.eulerAngles = new Vector3(90, 0, 0);
        CancelInvoke("TurnArroundBack");
        transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
        Config.bTouch = false;

        soundControl.Play("ACWind");
    }

    public void HittedIce()
    {
        // Slows time to 0.2. WaitForSeconds uses scaled time, so yieldIce's 3 seconds last about
        // 15 real seconds, unless a box, bomb or power-up calls StatusJudge sooner.
        Time.timeScale = 0.2f;
        RenderSettings.fog = true;
        soundControl.PlayLoop("ACSnow");
        effectManager.EffectSnow();
        StartCoroutine(yieldIce());
    }

    private IEnumerator yieldIce()
    {
        yield return new WaitForSeconds(3f);
        StatusJudge();
    }

    public void HittedDrum()
    {
        StopFlicker();
        // StopFlicker cancels a power-up's or flicker's end: end it here.
        groundControl.addition_speed = 0;
        // Only a player who was armored or flickering gets a fresh 1.2-second flicker. Touch input
        // is off for 1 second while emitter 9 plays at the player's position, at height 0.23.
        if (status != Status.None)
            StartCoroutine(yieldFlicker());
        Config.bTouch = false;
        soundControl.Play("ACDrum");
        effectManager.Emitters[9].gameObject.transform.position = new Vector3(transform.position.x, 0.23f, transform.position.z);
        effectManager.ShowEffect(9);
        StartCoroutine(yieldDrum());
    }

    private IEnumerator yieldDrum()
    {
        yield return new WaitForSeconds(1.0f);
        Config.bTouch = true;
    }

    public void HitMoney(int money)
    {
        // A value of 10 shows effect 2 and 5 shows effect 3. Any other value shows effect 4.
        if(money == 10)
        {
            effectManager.ShowEffect(transform.position, 2);
        }else if(money == 5)
        {
            effectManager.ShowEffect(transform.position, 3);
        }else
        {
            effectManager.ShowEffect(transform.position, 4);
        }

        soundControl.Play("ACCoin");
        StartCoroutine(yieldMoney());
    }

    private IEnumerator yieldMoney()
    {
        yield return new WaitForSeconds(0.2f);
        // Restarts the current run clip 0.2 seconds after pickup.
        PlayAnimationRun();
    }

    /// <summary>
    /// Sets Flicker, hides the prop and the follow, broom and skateboard effects, and resets the
    /// animation names according to the weak state. After 1.2 seconds it returns to None. Its own
    /// StopFlicker call then also stops every other coroutine.
    /// </summary>
    private IEnumerator yieldFlicker()
    {
        status = Status.Flicker;
        spProps.active = false;

        effectManager.CloseFollow();
        effectManager.CloseEBroom();
        effectManager.CloseESk();

        if (hud.CheckWeak())
        {
            Ani_Str_Run = "irun";
            Ani_Str_Jump = "ijump";
        }
        else
        {
            Ani_Str_Run = "run";
            Ani_Str_Jump = "jump1";
        }
        PlayAnimationRun();

        RunDown();

        yield return new WaitForSeconds(1.2f);
        status = Status.None;
        StopFlicker();
    }

    private IEnumerator yieldHitBoom()
    {
        Role.renderer.material.SetColor("_Color",new Color(0,0,0,1));
        yield return new WaitForSeconds(0.7f);
        // Restores a fixed grey of 114/255 rather than the saved role colour.
        Role.renderer.material.SetColor("_Color",new Color(114.0f/255,114.0f/255,114.0f/255,1));
    }

    private Status status;

    /// <summary>
    /// A weak player is turned forward at once, and the pending turn back is cancelled.
    /// </summary>
    void RunDown()
    {
        if (hud.CheckWeak())
        {
            objBody.transform.eulerAngles = new Vector3(0,0,0);
            CancelInvoke("TurnArroundBack");
        }
    }

    /// <summary>
    /// Turns the body to 180 degrees over 1 second, holds for time seconds, then turns back,
    /// keeping _isTurningArround set while it holds.
    /// </summary>
    IEnumerator yieldTurnarround(float time)
    {
        _isTurningArround = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", Vector3.zero, "to", new Vector3(0, 180, 0), "time", 1f, "onupdate", "OnStepRotate"));
        
        yield return new WaitForSeconds(time);
        _isTurningArround = false;
        iTween.ValueTo(gameObject, iTween.Hash("from", new Vector3(0, 180, 0), "to", Vector3.zero, "time", 1f, "onupdate", "OnStepRotate"));
    }

    /// <summary>
    /// The iTween onupdate target; it receives the interpolated angles at each step.
    /// </summary>
    private void OnStepRotate(Vector3 vec)
    {
        objBody.transform.eulerAngles = vec;
    }

    public void DeathAnimation()
    {
        // _isDead is set before StopFlicker so the model keeps its current colour.
        _isDead = true;
        StopFlicker();

        // Random.Range(0, 2) gives 0 or 1, so Death0 or Death1 plays.
        int num = Random.Range(0, 2);
        Role.animation.Play("Death" + num.ToString());
    }
}
