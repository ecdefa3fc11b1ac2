/*
 * Applies one skill through static methods that share state. DoSkill stores the skill id and user,
 * GetTarget fills the five-slot target array, and one effect helper runs for each filled slot, so
 * the helpers are meaningful only inside a DoSkill call. PlayerData.SkillState columns drive it: 0
 * is the effect type, 1 the power (a percent, or a combo count), 2 the targeting mode, 4 the
 * targeted side, and 5 the effect id shown by BattleViewController. The two controllers are found
 * by object name on first use and cached. Results go to BattleController, or straight into the
 * target's HP, ComboCount or buffs.
 */
using UnityEngine;

public class SkillMaster : MonoBehaviour {
    private static BattleViewController battleViewController = null;
    private static BattleController battleController = null;

    /// <summary>
    /// Indexed by character slot, not by pick order: target[i] holds the object in slot i of
    /// LivePlayerObj or LiveEnemyObj, or null when that slot is not a target.
    /// </summary>
    private static GameObject[] target = new GameObject[5];

    private static int skillID;

    /// <summary>
    /// "Player" when party members are the targets and "Enemy" when enemies are; every helper
    /// branches on it.
    /// </summary>
    private static string side;

    /// <summary>
    /// Slot of the character using the skill. Which list it indexes depends on side and on the
    /// helper.
    /// </summary>
    private static int useCharacterID;

    /// <summary>
    /// Finds the object named BattleContrller and caches its BattleViewController and
    /// BattleController. DoSkill calls this while battleController is still null.
    /// </summary>
    private static void InstanceCode()
    {
        GameObject ButtoleObj = GameObject.Find("BattleContrller");
        battleViewController = ButtoleObj.GetComponent<BattleViewController>();
        battleController = ButtoleObj.GetComponent<BattleController>();
    }

    /// <summary>
    /// Clears the targets and sets side from sideNum: 0 targets party members, any other value
    /// targets enemies. It then fills target by mode: 0 one, 1 all, 2 heal pick, 3 self. Any other
    /// mode leaves no targets, so DoSkill applies nothing.
    /// </summary>
    private static void GetTarget(int targetNum, int sideNum)
    {
        TargetClear();
        if(sideNum == 0)
        {
            side = "Player";
        }
        else
        {
            side = "Enemy";
        }
        switch(targetNum)
        {
            case 0:
                //単体
                if(side == "Player")
                {
                    // EnemyTargetChoise returns a party slot by weighted roll. It returns -1 when
                    // nobody is alive, which leaves the array empty.
                    int _randTarget = EnemyTargetChoise();
                    if(_randTarget != -1)
                    {
                        target[_randTarget] = GlobalParam.LivePlayerObj[_randTarget];
                    }
                }
                else
                {
                    // PlayerTargetChoise returns an enemy slot by the same rule as the party's
                    // normal attacks.
                    int _randTarget = PlayerTargetChoise();
                    if(_randTarget != -1)
                    {
                        target[_randTarget] = GlobalParam.LiveEnemyObj[_randTarget];
                    }
                }
                break;
            case 1:
                //全体
                if (side == "Player")
                {
                    for (int i = 0; i < GlobalParam.LivePlayerObj.Length; i++)
                    {
                        if(GlobalParam.LivePlayerObj[i])
                        {
                            target[i] = GlobalParam.LivePlayerObj[i];
                        }
                    }
                }
                else
                {
                    // With a boss present only slot 4 is hit, even if other enemy slots hold
                    // objects.
                    if (GlobalParam.BossApperFlg)
                    {
                        target[4] = GlobalParam.LiveEnemyObj[4];
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.LiveEnemyObj.Length; i++)
                        {
                            if (GlobalParam.LiveEnemyObj[i])
                            {
                                target[i] = GlobalParam.LiveEnemyObj[i];
                            }
                        }
                    }
                }
                break;
            case 2:
                //回復
                if (side == "Player")
                {
                    // Picks the live party member missing the most HP. Only a gap above zero
                    // counts, and ties keep the lower slot. If nobody is hurt, the weighted random
                    // pick is used instead.
                    long _tmpDamage = 0;
                    int _tmpNum = -1;
                    for (int i = 0; i < GlobalParam.LivePlayerObj.Length; i++)
                    {
                        if (GlobalParam.LivePlayerObj[i])
                        {
                            long _damage = GlobalParam.LivePlayerObj[i].GetComponent<PlayerControoler>().MaxHP - GlobalParam.LivePlayerObj[i].GetComponent<PlayerControoler>().HP;
                            if (_tmpDamage < _damage)
                            {
                                _tmpDamage = _damage;
                                _tmpNum = i;
                            }
                        }
                    }
                    if (_tmpNum != -1)
                    {
                        target[_tmpNum] = GlobalParam.LivePlayerObj[_tmpNum];
                    }
                    else
                    {
                        _tmpNum = EnemyTargetChoise();
                        if (_tmpNum != -1)
                        {
                            target[_tmpNum] = GlobalParam.LivePlayerObj[_tmpNum];
                        }
                    }
                }
                else
                {
                    long _tmpDamage = 0;
                    int _tmpNum = -1;
                    for (int i = 0; i < GlobalParam.LiveEnemyObj.Length; i++)
                    {
                        // Enemies must also be active in the scene to be considered. The gap is
                        // HPMax minus HP, with the same fallback when no enemy is hurt.
                        if (GlobalParam.LiveEnemyObj[i] && GlobalParam.LiveEnemyObj[i].activeSelf)
                        {
                            long _damage = GlobalParam.LiveEnemyObj[i].GetComponent<EnemyControoler>().HPMax - GlobalParam.LiveEnemyObj[i].GetComponent<EnemyControoler>().HP;
                            if (_tmpDamage < _damage)
                            {
                                _tmpDamage = _damage;
                                _tmpNum = i;
                            }
                        }
                    }
                    if (_tmpNum != -1)
                    {
                        target[_tmpNum] = GlobalParam.LiveEnemyObj[_tmpNum];
                    }
                    else
                    {
                        _tmpNum = PlayerTargetChoise();
                        if (_tmpNum != -1)
                        {
                            target[_tmpNum] = GlobalParam.LiveEnemyObj[_tmpNum];
                        }
                    }
                }
                break;
            case 3:
                //自分
                if(side == "Player")
                {
                    // Self mode uses the user's own slot on whichever side was selected.
                    target[useCharacterID] = GlobalParam.LivePlayerObj[useCharacterID];
                }
                else
                {
                    target[useCharacterID] = GlobalParam.LiveEnemyObj[useCharacterID];
                }
                break;
        }
    }

    /// <summary>
    /// Called when a member's skill delay ends. Column 0 types are 0 damage, 1 heal, 2 attack buff,
    /// 3 defence buff, 4 both buffs, and 5 combo. The StateChange argument is the upStateNum that
    /// ChangeState expects. Each filled slot gets the effect once, in slot order.
    /// </summary>
    public static void DoSkill(int skillId, int _useCharacterID)
    {
        // Controllers are looked up lazily on the first skill and reused afterwards.
        if (battleController == null)
        {
            InstanceCode();
        }
        skillID = skillId;
        useCharacterID = _useCharacterID;
        GetTarget(PlayerData.SkillState[skillID, 2], PlayerData.SkillState[skillID, 4]);
        switch(PlayerData.SkillState[skillID,0])
        {
            case 0:
                //攻撃
                for(int i = 0;i < target.Length;i++)
                {
                    if(target[i] != null)
                    {
                        AttackSkill(i);
                    }
                }
                break;
            case 1:
                //回復
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] != null)
                    {
                        HeallSkill(i);
                    }
                }
                break;
            case 2:
                //攻撃上昇
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] != null)
                    {
                        StateChange(i, 0);
                    }
                }
                break;
            case 3:
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] != null)
                    {
                        StateChange(i, 1);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] != null)
                    {
                        StateChange(i, 2);
                    }
                }
                break;
            case 5:
                for (int i = 0; i < target.Length; i++)
                {
                    if (target[i] != null)
                    {
                        ComboAttack(i);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sets the target's ComboCount to the skill's column 1. On a PlayerControoler, that many
    /// following attacks each start 0.1 s after the previous one. The heal effect is shown with -1
    /// as its amount.
    /// </summary>
    static void ComboAttack(int targetNum)
    {
        if(side == "Player")
        {
            target[targetNum].GetComponent<PlayerControoler>().ComboCount = PlayerData.SkillState[skillID,1];
            battleViewController.ShowHealEffect(targetNum, PlayerData.SkillState[skillID, 5], -1, false);
        }
        else
        {
            target[targetNum].GetComponent<EnemyControoler>().ComboCount = PlayerData.SkillState[skillID, 1];
            battleViewController.ShowHealEffect(targetNum, PlayerData.SkillState[skillID, 5], -1, true);
        }
    }

    /// <summary>
    /// Shows the buff effect, then passes column 1 as a percent, together with changeNum, to the
    /// target's ChangeState. The object is read from the live list at the same slot GetTarget
    /// filled.
    /// </summary>
    static void StateChange(int targetNum, int changeNum)
    {
        if(side == "Player")
        {
            battleViewController.ShowStateEffect(targetNum, PlayerData.SkillState[skillID, 5], true);
            int _upPoint = PlayerData.SkillState[skillID, 1];
            GlobalParam.LivePlayerObj[targetNum].GetComponent<PlayerControoler>().ChangeState(_upPoint, changeNum);
        }
        else
        {
            battleViewController.ShowStateEffect(targetNum, PlayerData.SkillState[skillID, 5], false);
            int _upPoint = PlayerData.SkillState[skillID, 1];
            GlobalParam.LiveEnemyObj[targetNum].GetComponent<EnemyControoler>().ChangeState(_upPoint, changeNum);
        }
    }

    /// <summary>
    /// Heals a percent of max HP and caps the result at max. Party targets add
    /// GlobalParam.skillPowerUp[useCharacterID] to the percent, so MaxHP 2000 with 20 plus 5 heals
    /// 500. Enemy targets use the skill percent alone. The same amount goes to both the damage and
    /// the heal effect.
    /// </summary>
    static void HeallSkill(int targetNum)
    {
        long _healPoint = 0;
        if(side == "Player")
        {
            _healPoint = (long)(target[targetNum].GetComponent<PlayerControoler>().MaxHP * ((PlayerData.SkillState[skillID, 1] + GlobalParam.skillPowerUp[useCharacterID])/ 100f));
            battleViewController.ShowDamageEffect(targetNum, PlayerData.SkillState[skillID, 5], _healPoint, false);
            target[targetNum].GetComponent<PlayerControoler>().HP += _healPoint;
            if (target[targetNum].GetComponent<PlayerControoler>().HP > target[targetNum].GetComponent<PlayerControoler>().MaxHP)
            {
                target[targetNum].GetComponent<PlayerControoler>().HP = target[targetNum].GetComponent<PlayerControoler>().MaxHP;
            }
            battleViewController.ShowHealEffect(targetNum, PlayerData.SkillState[skillID, 5], _healPoint, false);
        }
        else
        {
            _healPoint = (long)(target[targetNum].GetComponent<EnemyControoler>().HPMax * (PlayerData.SkillState[skillID, 1] / 100f));
            battleViewController.ShowDamageEffect(targetNum, PlayerData.SkillState[skillID, 5], _healPoint, true);
            target[targetNum].GetComponent<EnemyControoler>().HP += _healPoint;
            if (target[targetNum].GetComponent<EnemyControoler>().HP > target[targetNum].GetComponent<EnemyControoler>().HPMax)
            {
                target[targetNum].GetComponent<EnemyControoler>().HP = target[targetNum].GetComponent<EnemyControoler>().HPMax;
            }
            battleViewController.ShowHealEffect(targetNum, PlayerData.SkillState[skillID, 5], _healPoint, true);
        }
    }

    /// <summary>
    /// Uses the same curve as a normal hit, atk³ / (atk² + def²) times a 0.95–1.05 roll, scaled by
    /// the skill's percent and floored at 1.
    /// </summary>
    static void AttackSkill(int targetNum)
    {
        double _atk = 0;
        double _def = 0;
        float _randomRate = Random.Range(0.95f,1.05f);
        int _damage = 0;
        if(side == "Player")
        {
            // On the Player side an enemy is the attacker. useCharacterID indexes LiveEnemyObj
            // here, and the power percent is applied once, to the enemy's attack.
            if (GlobalParam.LivePlayerObj[targetNum])
            {
                _atk = (int)((GlobalParam.LiveEnemyObj[useCharacterID].GetComponent<EnemyControoler>().ATK + GlobalParam.LiveEnemyObj[useCharacterID].GetComponent<EnemyControoler>().upState[0]) * PlayerData.SkillState[skillID, 1] / 100f);
                // Party defence is FixState column 1 plus that member's defence buff.
                _def = GlobalParam.FixState[targetNum, 1] + GlobalParam.LivePlayerObj[targetNum].GetComponent<PlayerControoler>().upState[1];
                _damage = (int)((_atk / (_atk * _atk + _def * _def)) * (_atk * _atk) * _randomRate);
            }
        }
        else
        {
            if (GlobalParam.LivePlayerObj[useCharacterID])
            {
                // Party attacker: base attack from FixState plus its attack buff. The percent plus
                // skillPowerUp scales the final damage, so atk 100 against def 100 at 150% gives
                // about 75.
                _atk = (int)(GlobalParam.FixState[useCharacterID, 0] + GlobalParam.LivePlayerObj[useCharacterID].GetComponent<PlayerControoler>().upState[0]);
                _def = GlobalParam.LiveEnemyObj[targetNum].GetComponent<EnemyControoler>().DEF + GlobalParam.LiveEnemyObj[targetNum].GetComponent<EnemyControoler>().upState[1];
                _damage = (int)((_atk / (_atk * _atk + _def * _def)) * (_atk * _atk) * _randomRate * (PlayerData.SkillState[skillID, 1] + GlobalParam.skillPowerUp[useCharacterID]) / 100d);
            }
        }
        // Floor of 1. It also applies when the attacker or target check above did not pass and
        // _damage stayed 0.
        if(_damage < 1)
        {
            _damage = 1;
        }

        // The effect is shown first. Party targets then go through PlayerDamage and enemy targets
        // through EnemyDamage.
        if (side == "Player")
        {
            battleViewController.ShowDamageEffect(targetNum, PlayerData.SkillState[skillID, 5], _damage, false);
            battleController.PlayerDamage(targetNum, _damage);
        }
        else
        {
            battleViewController.ShowDamageEffect(targetNum, PlayerData.SkillState[skillID, 5], _damage, true);
            battleController.EnemyDamage(targetNum, _damage);
        }
    }

    /// <summary>
    /// Weighted random pick among live party slots: slot 0 weighs 110, slots 1 and 2 weigh 55,
    /// slots 3 and 4 weigh 100, and any higher slot weighs nothing. With all five alive the total
    /// is 420, so rolls 0–109 pick slot 0, 110–164 slot 1, 165–219 slot 2, 220–319 slot 3 and
    /// 320–419 slot 4.
    /// </summary>
    private static int EnemyTargetChoise()
    {
        int _tmpTarget = -1;
        int tmpEnemyRate = 0;
        for (int i = 0; i < GlobalParam.LivePlayerObj.Length; i++)
        {
            if (GlobalParam.LivePlayerObj[i])
            {
                switch (i)
                {
                    case 0:
                        tmpEnemyRate += 110;
                        break;
                    case 1:
                        tmpEnemyRate += 55;
                        break;
                    case 2:
                        tmpEnemyRate += 55;
                        break;
                    case 3:
                        tmpEnemyRate += 100;
                        break;
                    case 4:
                        tmpEnemyRate += 100;
                        break;
                }
            }
        }
        // With nobody alive the total is 0 and Random.Range(0, 0) returns 0. No weight is added
        // below, so -1 is returned.
        int _rand = Random.Range(0, tmpEnemyRate);
        int tmpNum = 0;
        for (int i = 0; i < GlobalParam.LivePlayerObj.Length; i++)
        {
            switch (i)
            {
                case 0:
                    if (GlobalParam.LivePlayerObj[i])
                    {
                        tmpNum += 110;
                        if (tmpNum > _rand)
                        {
                            _tmpTarget = 0;
                        }
                    }
                    break;
                case 1:
                    if (GlobalParam.LivePlayerObj[i])
                    {
                        tmpNum += 55;
                        if (tmpNum > _rand)
                        {
                            _tmpTarget = 1;
                        }
                    }
                    break;
                case 2:
                    if (GlobalParam.LivePlayerObj[i])
                    {
                        tmpNum += 55;
                        if (tmpNum > _rand)
                        {
                            _tmpTarget = 2;
                        }
                    }
                    break;
                case 3:
                    if (GlobalParam.LivePlayerObj[i])
                    {
                        tmpNum += 100;
                        if (tmpNum > _rand)
                        {
                            _tmpTarget = 3;
                        }
                    }
                    break;
                case 4:
                    if (GlobalParam.LivePlayerObj[i])
                    {
                        tmpNum += 100;
                        if (tmpNum > _rand)
                        {
                            _tmpTarget = 4;
                        }
                    }
                    break;
            }
            // The first live slot whose running total passes the roll wins.
            if (_tmpTarget != -1)
            {
                break;
            }
        }
        return _tmpTarget;
    }

    /// <summary>
    /// Same rule as PlayerControoler.TargetChoise. It returns slot 4 when a boss is present;
    /// otherwise the live enemy with the highest EnemyHPDamage. One time in three, or when none
    /// qualifies, that pick is replaced by a uniform choice among live enemies. It returns -1 when
    /// no enemy is alive.
    /// </summary>
    private static int PlayerTargetChoise()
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
            int _randTarget = Random.Range(0, 3);
            if (_tmpTarget == -1 ||_randTarget == 0)
            {
                for (int j = 0; j < GlobalParam.LiveEnemyObj.Length; j++)
                {
                    if (GlobalParam.LiveEnemyObj[j])
                    {
                        liveEnemyCount++;
                    }
                }
                // Position among live enemies; the loop counts live slots until it reaches that
                // position.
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
    /// target is static and survives between calls, so it has to be emptied before each selection
    /// or earlier targets would be hit again.
    /// </summary>
    private static void TargetClear()
    {
        for(int i = 0; i < target.Length; i++)
        {
            target[i] = null;
        }
    }
}
