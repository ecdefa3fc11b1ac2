/*
 * Runs one party member in an automatic battle. During the GAME step, each frame it counts toward
 * the next attack, picks an enemy slot, and then either deals damage through BattleController or
 * hands the turn to a skill. It also animates a nudge and a shake, eases the HP bar toward HP, and
 * refills a downed member's bar to revive them. When the skill roll in SkillCheck succeeds, it
 * requests the SKILLPLAY step, and Update calls SkillMaster.DoSkill one second later. Stats load
 * from GlobalParam.FixState while the member is alive, and only a non-null
 * GlobalParam.LivePlayerObj[playerID] marks the member as alive.
 */
using UnityEngine;

public class PlayerControoler : MonoBehaviour {
    public UIAtlas atlas;
    public UISprite playerSprite;
    public UISlider playerHP;
    public int playerID;
    public float AttackTime;
    /// <summary>
    /// Seconds counted toward the next normal attack. An attack starts once this passes Speed, and
    /// counting pauses while the attack nudge plays.
    /// </summary>
    public float AttackAddTime;
    private int defaltFontSize;
    private Vector3 playerDefoltPos;
    private int targetNum;
    /// <summary>
    /// Length in seconds of the attack nudge, also used as the fixed Lerp factor that pulls the
    /// sprite back.
    /// </summary>
    private float effTime = 0.15f;
    private float effAddTime;
    /// <summary>
    /// HP currently shown by the bar. PlayerLifeBar moves it a step per frame toward HP, so the bar
    /// drains instead of jumping.
    /// </summary>
    private float playerTmpHp;
    private bool shake_is_active;
    private bool bgmChangeFlg;
    private bool instanceFlg;
    /// <summary>
    /// Set on death. While true, the bar refill that revives the member is blocked. Restart clears
    /// it after one second, and only when GlobalParam.DansionFlg is false.
    /// </summary>
    private bool deadFlg;
    private int damageAudioNum;
    public GameObject buttoleController;
    public SoundController soundControoler;
    private float skillCoolDownAddTime;
    public float skillCoolDownTime;
    private bool skillCoolDownFlg;
    public GameObject cutInPlate;
    /// <summary>
    /// Buff amounts added on top of base stats: index 0 to attack, index 1 to defence. ChangeState
    /// adds to them, and Update zeroes every entry once stateChangeTime has passed.
    /// </summary>
    public int[] upState = new int[3];
    /// <summary>
    /// Seconds a buff lasts after the latest ChangeState call.
    /// </summary>
    private float stateChangeTime = 8f;
    private float stateChangeAddTime;
    private bool attakingFlg;
    private bool AttackStartFlg;
    private float checkTime = 0.2f;
    private float checkAddTime;
    private float skillPlayTime = 1f;
    private float skillPlayAddTime;
    private bool skillAvtiveFlg;
    /// <summary>
    /// Quick attacks still owed. SkillMaster sets it for combo skills, and each charge makes the
    /// next attack start 0.1 s after the previous one.
    /// </summary>
    public int ComboCount;
    public GameObject stateEffect;
    private int playSkillID;
    private float shakeTime;
    private float angel;

    /// <summary>
    /// Skill ids for up to three slots, filled by GetPlayerData. A -1 marks an empty slot and ends
    /// the search in SkillCheck.
    /// </summary>
    private int[] skillID = {-1, -1, -1};

    private int skillAudio = 24;

    private float fadeSpeed = 0.2f;

    public long ATK;
    public long DEF;
    public long HP;
    private int Gold;
    private int weekPoint;
    /// <summary>
    /// Seconds between normal attacks: FixState column 3 divided by 100.
    /// </summary>
    private float Speed;
    private int effectId;
    public long MaxHP;
    private bool stateChangeFlg;

    // Use this for initialization
    void Start()
    {
        // Rest position that the attack nudge, the shake and sprite setup snap back to.
        playerDefoltPos = this.gameObject.transform.position;
        // Registering here marks the member alive for enemy targeting and for the revive check in
        // Update.
        GlobalParam.LivePlayerObj[playerID] = this.gameObject;
        this.gameObject.GetComponent<TweenPosition>().enabled = true;
        if (!GlobalParam.DansionFlg)
        {
            // When GlobalParam.DansionFlg is false, skills recover four times slower, e.g. 5 s
            // becomes 20 s.
            skillCoolDownTime *= 4;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The sprite is chosen on the first Update rather than in Start. While the member is
        // alive, this also loads stats through GetPlayerData.
        if(!instanceFlg)
        {
            ChoiceSprite();
            instanceFlg = true;
        }
        if (GlobalParam.nowStep == GlobalParam.STEP.GAME)
        {
            if (GlobalParam.LivePlayerObj[playerID])
            {
                if (!attakingFlg)
                {
                    // The timer only advances while no attack animation is running.
                    AttackAddTime += Time.deltaTime;
                    if (AttackAddTime > Speed)
                    {
                        // With combo charges left, the timer is set just 0.1 s short of Speed so
                        // the next attack follows almost at once; e.g. Speed 1.2 puts it at 1.1.
                        // Without charges it restarts from zero.
                        if (ComboCount <= 0)
                        {
                            AttackAddTime = 0;
                        }
                        else
                        {
                            AttackAddTime = Speed - 0.1f;
                            ComboCount--;
                        }
                        AttackStartFlg = true;
                    }
                }
                if(AttackStartFlg && !attakingFlg)
                {
                    // TargetChoise returns -1 when no enemy is alive. The pending attack is then
                    // dropped, and the timer keeps counting from its reset value.
                    int _tmpTarget = TargetChoise();
                    if (_tmpTarget != -1)
                    {
                        // Nudges the sprite 0.08 to the right as the hit lands. The branch below
                        // pulls it back over the next frames.
                        playerSprite.gameObject.transform.position = new Vector3(playerSprite.gameObject.transform.position.x + 0.08f, playerSprite.gameObject.transform.position.y, playerSprite.gameObject.transform.position.z);
                        attakingFlg = true;
                        PlayerAttack(_tmpTarget);
                    }
                    else
                    {
                        AttackStartFlg = false;
                    }
                }else if(attakingFlg && AttackStartFlg)
                {
                    effAddTime += Time.deltaTime;
                    // Lerp with the fixed factor effTime (0.15) moves the sprite 0.012 left per
                    // frame, which is 15% of the 0.08 span. Once effAddTime passes 0.15 s,
                    // everything snaps to the rest position.
                    float _posX = Mathf.Lerp(playerSprite.gameObject.transform.position.x, playerSprite.gameObject.transform.position.x - 0.08f, effTime);
                    playerSprite.gameObject.transform.position = new Vector3(_posX, playerSprite.gameObject.transform.position.y, playerSprite.gameObject.transform.position.z);
                    if (effAddTime > effTime)
                    {
                        attakingFlg = false;
                        playerSprite.gameObject.transform.position = playerDefoltPos;
                        effAddTime = 0;
                        AttackStartFlg = false;
                    }
                }
                if (shake_is_active)
                {
                    Shake_Player();
                }
            }
            // Runs whether the member is alive or dead, so the bar keeps easing after any HP
            // change.
            if (playerTmpHp != HP)
            {
                PlayerLifeBar();
            }
            // A downed member revives by filling the bar 0.01 per frame (about 100 frames) and
            // then re-registering. ChoiceSprite reloads stats, so HP comes back at MaxHP.
            if (!GlobalParam.LivePlayerObj[playerID] && !deadFlg)
            {
                playerHP.value += 0.01f;
                if (playerHP.value >= 1)
                {
                    GlobalParam.LivePlayerObj[playerID] = this.gameObject;
                    ChoiceSprite();
                }
            }
            // Cooldown started in SkillCheck. No skill can fire until skillCoolDownTime seconds
            // have passed.
            if (skillCoolDownFlg)
            {
                skillCoolDownAddTime += Time.deltaTime;
                if (skillCoolDownAddTime > skillCoolDownTime)
                {
                    skillCoolDownFlg = false;
                    skillCoolDownAddTime = 0;
                }
            }
            if (stateChangeFlg)
            {
                stateChangeAddTime += Time.deltaTime;
                // If no new ChangeState call arrives within stateChangeTime seconds, every buff
                // entry drops to zero and the effect object is destroyed.
                if(stateChangeAddTime > stateChangeTime)
                {
                    for (int i = 0; i < upState.Length; i++) {
                        upState[i] = 0;
                    }
                    stateChangeFlg = false;
                    if(stateEffect != null)
                    {
                        Destroy(stateEffect);
                    }
                }
            }
        }
        else if(GlobalParam.nowStep == GlobalParam.STEP.SKILLPLAY)
        {
            // Only SkillCheck on this member sets skillAvtiveFlg, so only the member whose skill
            // fired runs it here. GAME is requested, then the skill is applied.
            if (skillAvtiveFlg)
            {
                skillPlayAddTime += Time.deltaTime;
                if (skillPlayAddTime > skillPlayTime)
                {
                    skillPlayAddTime = 0;
                    GlobalParam.nextStep = GlobalParam.STEP.GAME;
                    skillAvtiveFlg = false;
                    // DoSkill reads the target mode, side and effect for this id from
                    // PlayerData.SkillState.
                    SkillMaster.DoSkill(playSkillID, playerID);
                }
            }
        }else if(GlobalParam.nowStep == GlobalParam.STEP.GAMECLEAR)
        {
            // On clear, any buff effect is removed and the buff timer is stopped.
            if (stateEffect != null)
            {
                stateChangeFlg = false;
                Destroy(stateEffect);
            }
        }
    }

    /// <summary>
    /// Picks the Dead sprite or the player_&lt;id&gt; sprite from the atlas, draws it at three
    /// times its atlas size, and places the HP bar by the sprite's height. While the member is
    /// alive it also reloads stats, so every such call resets HP to MaxHP.
    /// </summary>
    public void ChoiceSprite()
    {
        string _spriteName = string.Empty;
        if (!GlobalParam.LivePlayerObj[playerID])
        {
            _spriteName = "Dead";
            if (GlobalParam.DansionFlg)
            {
                // In DansionFlg mode a dead member's bar is hidden, because there deadFlg is never
                // cleared and the bar never refills.
                playerHP.gameObject.SetActive(false);
            }
        }
        else
        {
            GetPlayerData();
            _spriteName = "player_" + playerID.ToString();
            playerHP.value = 1;
        }

        int _h = atlas.GetSprite(_spriteName).height;
        int _w = atlas.GetSprite(_spriteName).width;
        playerSprite.spriteName = _spriteName;
        playerSprite.height = _h * 3;
        playerSprite.width = _w * 3;
        playerSprite.pivot = UIWidget.Pivot.Top;
        float _hpPosY;
        // The bar goes 0.02 above the sprite's y, read while the pivot is Top, and is capped at
        // 0.95; e.g. a sprite at y 0.97 puts the bar at 0.95.
        if (playerSprite.gameObject.transform.position.y > 0.95f)
        {
            _hpPosY = 0.95f;
        }
        else
        {
            _hpPosY = playerSprite.gameObject.transform.position.y + 0.02f;
        }

        playerHP.gameObject.transform.position = new Vector3(playerDefoltPos.x, _hpPosY, playerDefoltPos.z);
        playerSprite.pivot = UIWidget.Pivot.Bottom;
        playerSprite.spriteName = _spriteName;
        playerSprite.height = _h * 3;
        playerSprite.width = _w * 3;
        // Returns the root object to the rest position after setup.
        this.gameObject.transform.position = playerDefoltPos;
    }

    /// <summary>
    /// One attack on enemy slot _tmpTarget. SkillCheck runs first, and when a skill fires it
    /// replaces the normal hit; that damage then comes later from SkillMaster.DoSkill.
    /// </summary>
    private void PlayerAttack(int _tmpTarget)
    {
        if (GlobalParam.LiveEnemyObj[_tmpTarget] != null)
        {
            bool _isSkillActive = SkillCheck();
            if (!_isSkillActive)
            {
                float _randomRate = Random.Range(0.95f, 1.05f);
                double _atk = ATK + upState[0];
                double _def = GlobalParam.LiveEnemyObj[_tmpTarget].GetComponent<EnemyControoler>().DEF + GlobalParam.LiveEnemyObj[_tmpTarget].GetComponent<EnemyControoler>().upState[1];
                // Damage is atk³ / (atk² + def²) times a 0.95–1.05 roll, with buffs included. Atk
                // 100 against def 100 gives 50, and against def 0 gives 100.
                int _damage = (int)((_atk / (_atk * _atk + _def * _def)) * (_atk * _atk) * _randomRate);
                // An enemy whose EnemyId is 84 takes exactly 1 per normal hit, whatever the stats.
                if (GlobalParam.LiveEnemyObj[_tmpTarget].GetComponent<EnemyControoler>().EnemyId == 84)
                {
                    _damage = 1;
                }
                // Floor of 1, so a very high defence still loses HP.
                if (_damage < 1)
                {
                    _damage = 1;
                }
                // The hit effect is shown first, then BattleController applies the damage to the
                // enemy slot.
                buttoleController.GetComponent<BattleViewController>().ShowDamageEffect(_tmpTarget, effectId, _damage, true);
                buttoleController.GetComponent<BattleController>().EnemyDamage(_tmpTarget, _damage);
            }
        }
    }

    /// <summary>
    /// Rolls 0–9999 against a running sum of slot rates, in slot order, and returns true when a
    /// skill fires. E.g. slot rates 500 and 300 make rolls 0–499 fire slot 0 and rolls 500–799 fire
    /// slot 1.
    /// </summary>
    bool SkillCheck()
    {
        bool isActive = false;
        int _rand = Random.Range(0,10000);
        int _skillRate = 0;
        if (!skillCoolDownFlg)
        {
            for (int i = 0; i < skillID.Length; i++)
            {
                if (skillID[i] != -1)
                {
                    if (GlobalParam.DansionFlg)
                    {
                        // A slot's rate is SkillState column 3 plus skillParUp times the slot
                        // index, so slot 0 never gets the bonus.
                        _skillRate += PlayerData.SkillState[skillID[i],3] + GlobalParam.skillParUp[playerID] * i;
                    }
                    else
                    {
                        // Outside DansionFlg mode, each slot's rate is divided by 15 with integer
                        // division; e.g. 300 becomes 20, a 0.2% share.
                        _skillRate += (PlayerData.SkillState[skillID[i], 3] + GlobalParam.skillParUp[playerID] * i) / 15;
                    }
                    if (_skillRate > _rand)
                    {
                        isActive = true;
                        skillCoolDownFlg = true;
                        // Starts the cooldown, shows the cut-in and requests SKILLPLAY. Update
                        // then runs the skill after skillPlayTime.
                        cutInPlate.SetActive(true);
                        cutInPlate.GetComponent<CutInPlate>().ShowCutIn(skillID[i]);
                        GlobalParam.nextStep = GlobalParam.STEP.SKILLPLAY;
                        skillAvtiveFlg = true;
                        // For a skill whose type column is 5 (the combo type in
                        // SkillMaster.DoSkill), the timer is set 0.1 s short of Speed so the combo
                        // begins almost at once.
                        if (PlayerData.SkillState[skillID[i], 0] == 5)
                        {
                            AttackAddTime = Speed - 0.1f;
                        }
                        playSkillID = skillID[i];
                        soundControoler.SoundPlay(skillAudio);
                        break;
                    }
                }
                else
                {
                    // Slots fill from index 0 upward, so the first -1 means no further skills.
                    break;
                }
            }
        }
        return isActive;
    }

    /// <summary>
    /// Loads stats for playerID from GlobalParam.FixState (column 0 attack, 1 defence, 2 max HP, 3
    /// speed), resets the bar to full, and fills the skill slots.
    /// </summary>
    private void GetPlayerData()
    {
        ATK = GlobalParam.FixState[playerID,0];
        DEF = GlobalParam.FixState[playerID, 1];
        MaxHP = GlobalParam.FixState[playerID, 2];
        HP = MaxHP;
        playerTmpHp = MaxHP;
        playerHP.value = 1;
        // E.g. a stored 150 gives 1.5 seconds between attacks.
        Speed = GlobalParam.FixState[playerID, 3]/100f;
        effectId = (int)PlayerData.PlayerState[playerID, 5];
        for(int i = 0;i < GlobalParam.playerSkillState.Length; i++)
        {
            // GlobalParam.playerSkillState[playerID] acts as a count of skills. Slot i gets id
            // playerID*3+i, so player 2 with a count of 2 gets ids 6 and 7, and slot 2 keeps its
            // earlier value.
            if(GlobalParam.playerSkillState[playerID] > i)
            {
                skillID[i] = playerID * 3 + i;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Shakes the sprite for 0.2 s after a hit. Each frame the angle grows by one radian, and
    /// cos(angle) times power shifts x. Power falls from 0.025 by a tenth of the elapsed time, e.g.
    /// 0.015 at 0.1 s. The offsets pile onto the current x, and the final frame resets the sprite
    /// to the rest position.
    /// </summary>
    void Shake_Player()
    {
        if (shake_is_active)
        {

            shakeTime += Time.deltaTime;
            angel += 1;
            float x = Mathf.Cos(angel);
            float power = 0.025f - shakeTime/10;
            if (power < 0)
            {
                power = 0.001f;
            }
            playerSprite.gameObject.transform.position = new Vector3(playerSprite.gameObject.transform.position.x + x * power * -1, playerSprite.gameObject.transform.position.y, playerSprite.gameObject.transform.position.z);
            if(shakeTime > 0.2f)
            {
                shake_is_active = false;
                angel = -1;
                playerSprite.gameObject.transform.position = playerDefoltPos;
                shakeTime = 0;
            }
        }
    }

    /// <summary>
    /// Returns an enemy slot, or -1 when none is alive. With GlobalParam.BossApperFlg set it
    /// returns slot 4. Otherwise it takes the live enemy with the largest EnemyHPDamage above zero,
    /// with ties going to the lower index. One time in three, or when no enemy qualifies, it
    /// instead picks uniformly among live enemies.
    /// </summary>
    int TargetChoise()
    {
        int _tmpTarget = -1;
        int liveEnemyCount = 0;
        if (GlobalParam.BossApperFlg)
        {
            _tmpTarget = 4;
        }
        else
        {
            long _tmpHp = 0;
            for (int i = 0; i < GlobalParam.EnemyHPDamage.Length; i++)
            {
                if (GlobalParam.LiveEnemyObj[i] && _tmpHp < GlobalParam.EnemyHPDamage[i])
                {
                    _tmpHp = GlobalParam.EnemyHPDamage[i];
                    _tmpTarget = i;
                }
            }
            // Integer Random.Range excludes the upper bound, so this yields 0, 1 or 2.
            int _randTarget = Random.Range(0, 3);
            if (_tmpTarget == -1 || _randTarget == 0)
            {
                for (int j = 0; j < GlobalParam.LiveEnemyObj.Length; j++)
                {
                    if (GlobalParam.LiveEnemyObj[j])
                    {
                        liveEnemyCount++;
                    }
                }
                // _rand is a position among live enemies. The loop below counts live slots until
                // it reaches that position.
                int _rand = Random.Range(0, liveEnemyCount);
                int tmpNum = 0;
                for (int i = 0; i < GlobalParam.LiveEnemyObj.Length; i++)
                {
                    if (GlobalParam.LiveEnemyObj[i])
                    {
                        if (tmpNum == _rand)
                        {
                            _tmpTarget = i;
                            break;
                        }
                        tmpNum++;
                    }
                }
            }
        }
        return _tmpTarget;
    }

    /// <summary>
    /// Adds damage to HP, so a negative value lowers it, and starts the shake. At zero or below the
    /// member dies, and the bar empties at once instead of draining.
    /// </summary>
    private void Damage(long damage)
    {
        shake_is_active = true;
        HP = HP + damage;
        if (HP <= 0)
        {
            playerDead();
            playerTmpHp = 0;
            HP = 0;
            playerHP.value = 0;
        }
    }

    /// <summary>
    /// Setting the elapsed buff time to its limit lets the next GAME-step Update clear all buffs.
    /// Emptying the LivePlayerObj slot removes the member from targeting, and ChoiceSprite then
    /// shows the Dead sprite.
    /// </summary>
    private void playerDead()
    {
        stateChangeAddTime = stateChangeTime;
        ComboCount = 0;
        GlobalParam.LivePlayerObj[playerID] = null;
        ChoiceSprite();
        deadFlg = true;
        // Outside DansionFlg mode the member revives: Restart clears deadFlg after one second, and
        // Update then refills the bar. In DansionFlg mode deaths are counted, and GAMEOVER is
        // requested once they reach GlobalParam.partyNum.
        if (!GlobalParam.DansionFlg)
        {
            Invoke("Restart", 1f);
        }
        else
        {
            GlobalParam.PlayerDeadNum++;
            if(GlobalParam.PlayerDeadNum >= GlobalParam.partyNum)
            {
                GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
            }
        }
        if(stateEffect != null)
        {
            Destroy(stateEffect);
        }
    }

    void Restart()
    {
        deadFlg = false;
    }

    /// <summary>
    /// Moves the shown HP one step toward HP each frame. The step is half the lower bound of the
    /// difference's power-of-ten band: 1 below 10, 5 below 100, 50 below 1000, and so on. The step
    /// never exceeds the difference, so it never overshoots; e.g. a drop of 350 takes 6 steps of
    /// 50, then 9 of 5, then 5 of 1.
    /// </summary>
    void PlayerLifeBar()
    {
        long _hpDiff = (long)(playerTmpHp - HP);
        if (_hpDiff > 0)
        {
            if (_hpDiff < 10)
            {
                playerTmpHp = playerTmpHp - 1;
            }
            else if (_hpDiff < 100)
            {
                playerTmpHp = playerTmpHp - 5;
            }
            else if (_hpDiff < 1000)
            {
                playerTmpHp = playerTmpHp - 50;
            }
            else if (_hpDiff < 10000)
            {
                playerTmpHp = playerTmpHp - 500;
            }
            else if (_hpDiff < 100000)
            {
                playerTmpHp = playerTmpHp - 5000;
            }
            else if (_hpDiff < 1000000)
            {
                playerTmpHp = playerTmpHp - 50000;
            }
            else if (_hpDiff < 10000000)
            {
                playerTmpHp = playerTmpHp - 500000;
            }
            else if (_hpDiff < 100000000)
            {
                playerTmpHp = playerTmpHp - 5000000;
            }
            else if (_hpDiff < 1000000000)
            {
                playerTmpHp = playerTmpHp - 50000000;
            }
            else
            {
                playerTmpHp = playerTmpHp - 500000000;
            }
        }
        else if (_hpDiff < 0)
        {
            if (_hpDiff > -10)
            {
                playerTmpHp = playerTmpHp + 1;
            }
            else if (_hpDiff > -100)
            {
                playerTmpHp = playerTmpHp + 5;
            }
            else if (_hpDiff > -1000)
            {
                playerTmpHp = playerTmpHp + 50;
            }
            else if (_hpDiff > -10000)
            {
                playerTmpHp = playerTmpHp + 500;
            }
            else if (_hpDiff > -100000)
            {
                playerTmpHp = playerTmpHp + 5000;
            }
            else if (_hpDiff > -1000000)
            {
                playerTmpHp = playerTmpHp + 50000;
            }
            else if (_hpDiff > -10000000)
            {
                playerTmpHp = playerTmpHp + 500000;
            }
            else if (_hpDiff > -100000000)
            {
                playerTmpHp = playerTmpHp + 5000000;
            }
            else if (_hpDiff > -1000000000)
            {
                playerTmpHp = playerTmpHp + 50000000;
            }
            else
            {
                playerTmpHp = playerTmpHp + 500000000;
            }
        }
        // Capped at MaxHP; the slider shows the shown HP as a fraction of MaxHP.
        if(playerTmpHp > MaxHP)
        {
            playerTmpHp = MaxHP;
        }
        playerHP.value = (float)playerTmpHp / MaxHP;
    }

    /// <summary>
    /// Adds a percent of base attack and/or defence to upState: mode 0 is attack, 1 is defence, 2
    /// is both. Buffs stack and truncate, e.g. two 25% attack buffs on ATK 200 add 50 each. Every
    /// call, including one with another mode, restarts the buff timer.
    /// </summary>
    public void ChangeState(int _upPoint, int upStateNum)
    {
        int _tmpUpPoint = 0;
        switch(upStateNum)
        {
            case 0:
                _tmpUpPoint = (int)(ATK * (_upPoint/100f));
                upState[upStateNum] += _tmpUpPoint;
                break;
            case 1:
                _tmpUpPoint = (int)(DEF * (_upPoint / 100f));
                upState[upStateNum] += _tmpUpPoint;
                break;
            case 2:
                _tmpUpPoint = (int)(ATK * (_upPoint / 100f));
                upState[0] += _tmpUpPoint;
                _tmpUpPoint = (int)(DEF * (_upPoint / 100f));
                upState[1] += _tmpUpPoint;
                break;
        }
        stateChangeAddTime = 0;
        stateChangeFlg = true;
    }

    /// <summary>
    /// Only member 0 responds. Its timer is set to Speed, so the next GAME-step Update passes Speed
    /// and starts an attack.
    /// </summary>
    public void AttackClock()
    {
        if(playerID == 0)
        {
            AttackAddTime = Speed;
        }
    }
}
