/*
 * Runs the opponent's turn in a fight and holds the opponent's mana. StartMechanic rates each
 * living opponent warrior's special (and, in PVP, a regular strike), then either tags in and fires
 * a special or works out a regular strike's damage, poison and mana-steal rolls. Damage is stored
 * in fields and applied later through ApplyDamage, and the loot spawn methods read the same stored
 * damage. FinishedMechanic collects mana and clears the per-attack flags at the end of every turn.
 * The nested OpponentMana class counts mana in chunks, groups them into segments for the
 * PowerSegments display, and pays for specials in whole segments.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OpponentAttackMechanic : Mechanic
{
    public enum DebugType {
        None, 
        Normal, 
        Death, 
    }
    
    [HideInInspector]
    public bool _TurnOffSpecials;
    public Settings _Settings;
    public Timelines _Timelines;
    public DebugType _DebugType;
    public OpponentMana _OpponentMana;
    /// <summary>
    /// Holds each opponent warrior's last special rating, indexed by warrior index, so only indices
    /// 0 to 2 fit; StartMechanic replaces the array at the start of each turn.
    /// </summary>
    public int[] _DebugRatings = new int[3];
    [HideInInspector]
    public bool _SkipOpponentAttack;
    [HideInInspector]
    public bool _LocalCounterBlowActive = false;

    #region Local Player Specal AI

    /// <summary>
    /// True while the local warrior is charged; a regular strike then lets LocalShockStorm react
    /// and scale the damage.
    /// </summary>
    bool WarriorCanShock { get { return LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetIsCharged(WarriorType.Local); } }

    #endregion

    [Serializable]
    public class Settings
    {
        public SpecialSettings _EnemySpecial;
        public bool _TaggingEnabled = true;
    }

    [Serializable]
    public class Timelines
    {
        public Timeline _StartTimeline;
    }

    /// <summary>
    /// Mana is counted in whole chunks, and a segment is _NumberOfManaChunksPerSegment chunks.
    /// Additions are clamped to _MaxNumberOfSegments * _NumberOfManaChunksPerSegment, which is 6
    /// with the defaults.
    /// </summary>
    [Serializable]
    public class OpponentMana
    {
        public int _MaxNumberOfSegments = 2;
        public int _NumberOfManaChunksPerSegment = 3;
        public float _DefaultManaChunkSpawnRate = 1.5f;
        public float _percentageChanceOfAdditionalManaChunk = 0f;
        /// <summary>
        /// Fraction of a chunk added to _spawnedMana on each collection. As an auto-property it
        /// starts at 0, not at _DefaultManaChunkSpawnRate.
        /// </summary>
        public float _ManaChunkSpawnRate { get; set; }
        public PowerSegments _PowerSegements;
        public bool AdditionalManaChunkWasSpawned { get; set; }
        private int _manaChunks = 0;
        /// <summary>
        /// Carries the fractional part of collected mana between calls. With a rate of 1.5, the
        /// first collection gives 1 chunk and keeps 0.5; the second reaches 2.0 and gives 2 chunks,
        /// leaving 0.
        /// </summary>
        private float _spawnedMana = 0;

        public int ManaRemaining
        {
            get
            {
                return (int)Mathf.Round(_manaChunks);
            }
        }

        public void AddManaChunks(int numberOfManaChunks)
        {
            _manaChunks += numberOfManaChunks;
            // Clamp to the full capacity, so overflow beyond the last segment is lost.
            _manaChunks = Mathf.Min(_manaChunks, _MaxNumberOfSegments * _NumberOfManaChunksPerSegment);
            _PowerSegements.SetPowerChunks(ManaSegments);
        }
        
        public void RemoveMana(int numberOfManaChunks)
        {
            // Unlike the add paths, this neither clamps nor checks for going below zero.
            _manaChunks -= numberOfManaChunks;
            _PowerSegements.SetPowerChunks(ManaSegments);
        }

        public float ManaSegments
        {
            get
            {
                // Can be fractional: 4 chunks at 3 per segment gives about 1.33 segments, which is
                // also what special costs are compared against.
                return (float)_manaChunks / (float)_NumberOfManaChunksPerSegment;
            }
        }

        /// <summary>
        /// Does one collection step without the random bonus chunk, then sets up the display with
        /// the segment count and starting fill.
        /// </summary>
        public void Init()
        {
            _spawnedMana += _ManaChunkSpawnRate;
            int extraChunks = (int)Mathf.Floor(_spawnedMana);
            _manaChunks += extraChunks;
            _manaChunks = Mathf.Min(_manaChunks, _MaxNumberOfSegments * _NumberOfManaChunksPerSegment);
            _spawnedMana -= extraChunks;
            _PowerSegements.Initialise(_MaxNumberOfSegments, ManaSegments);
        }

        public void SetManaToFull()
        {
            _manaChunks = _MaxNumberOfSegments * _NumberOfManaChunksPerSegment;
            _PowerSegements.SetPowerChunks(ManaSegments);
        }

        public void SetManaChunks(int manaChunks)
        {
            // Resets the fractional carry so the next collection starts from zero. The value is
            // taken as given, without clamping.
            _manaChunks = manaChunks;
            _spawnedMana = 0;
            _PowerSegements.SetPowerChunks(ManaSegments);
        }

        /// <summary>
        /// Called from FinishedMechanic at the end of every turn. It adds the whole chunks built up
        /// in _spawnedMana plus, with the configured probability, one bonus chunk.
        /// AdditionalManaChunkWasSpawned is rewritten on each call, so it only describes the latest
        /// collection.
        /// </summary>
        public void CollectMana()
        {
            _spawnedMana += _ManaChunkSpawnRate;
            int extraChunks = (int)Mathf.Floor(_spawnedMana);
            Debug.Log("<color=cyan>Chunks collected: " + extraChunks + "</color>");
            _spawnedMana -= extraChunks;
            Debug.Log("Percentage chance of additional mana chunk: " + _percentageChanceOfAdditionalManaChunk);
            if (UnityEngine.Random.Range(0f, 1f) <= _percentageChanceOfAdditionalManaChunk)
            {
                extraChunks++;
                AdditionalManaChunkWasSpawned = true;
                Debug.Log("AdditionalManaChunkWasSpawned: " + AdditionalManaChunkWasSpawned);
            } else {
                AdditionalManaChunkWasSpawned = false;
            }
            Debug.Log("Chunks collected now: " + extraChunks);
            _manaChunks += extraChunks;
            // The bonus chunk is added before this clamp, so it is lost when mana is already full.
            _manaChunks = Mathf.Min(_manaChunks, _MaxNumberOfSegments * _NumberOfManaChunksPerSegment);
            _PowerSegements.SetPowerChunks(ManaSegments);
        }

        /// <summary>
        /// Spends whole segments: a cost of 2 with 3 chunks per segment removes 6 chunks. The
        /// display is told that segments 0 to numberOfSegments-1 were used.
        /// </summary>
        public void UseManaSegment(int numberOfSegments = 1)
        {
            _manaChunks -= _NumberOfManaChunksPerSegment * numberOfSegments;
            for (int i = 0; i < numberOfSegments; ++i)
            {
                _PowerSegements.ChunkUsed(i);
            }
            _PowerSegements.SetPowerChunks(ManaSegments);
        }
    }

    /// <summary>
    /// One candidate action: _Choice is an opponent warrior index, or -1 for a regular strike.
    /// _Rating is its AI score.
    /// </summary>
    private struct SpecialChoice
    {
        public int _Choice;
        public int _Rating;
    }

    private static OpponentAttackMechanic _instance = null;
 
    /// <summary>
    /// Falls back to searching the scene when no instance is set. Awake sets the instance and
    /// OnDestroy clears it.
    /// </summary>
    public static OpponentAttackMechanic Instance {
        get {
            if( _instance == null )
            {
                _instance = (OpponentAttackMechanic)UnityEngine.Object.FindObjectOfType(typeof(OpponentAttackMechanic));
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// A strike counts as perfect only when the rolled skillModifier is exactly 1.
    /// </summary>
    public bool PerfectStrikePerformed { get { return skillModifier == 1; } }
    /// <summary>
    /// The sign of the rolled bonus percentage tells additional damage from reduced damage.
    /// FinishedMechanic resets it to 0.
    /// </summary>
    public bool AdditionalDamageWasApplied { get { return _percentageAdditionalDamageToApply > 0; } }
    public bool ReducedDamageWasApplied { get { return _percentageAdditionalDamageToApply < 0; } }
    public bool PoisonDamageWasApplied { get { return _poisonWasApplied; } }
    
    private float skillModifier;
    private bool _disabled;
    private float _percentageAdditionalDamageToApply = 0;
    private bool _poisonWasApplied = false;
    private bool _shouldStealWarriorMana = false;
    public bool ShouldStealWarriorMana { get { return _shouldStealWarriorMana; } }

    private float _damageDone;
    private float _elementalDamageDone;
    private int _triggeringWarriorIndex;
    public int TriggeringWarriorIndex { get { return _triggeringWarriorIndex; } set { _triggeringWarriorIndex = value; } }
    
    /// <summary>
    /// Mana is set up once per mechanic instance here, not per turn. Counter blow starts inactive.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        _instance = this;
        _OpponentMana.Init();
        _LocalCounterBlowActive = false;
    }
    
    protected override void OnDestroy() {
        base.OnDestroy();
        _instance = null;
    }

    private void Update()
    {
        // Hides the opponent mana bar whenever the battle isn't in a fighting state.
        _OpponentMana._PowerSegements.gameObject.SetActive(!BattleController.Instance.NotFighting);
    }

    public override void StartMechanic()
    {
        // A disabled or skipped turn still goes through FinishedMechanic, so mana is collected and
        // the flags are reset.
        if (_disabled || _SkipOpponentAttack)
        {
            FinishedMechanic();
            return;
        }

        if (TutorialSaveGame.Instance.IsOnTutorialPart("SEQUENCE8", "EnemyManaBuildUp"))
		{
			TutorialSaveGame.Instance.PartSeen("SEQUENCE8", "EnemyManaBuildUp");
		}
		
		BattleController.Instance.TurnWarriorType = WarriorType.Opponent;

        TrinketController.Instance.AdversaryTurnStarted();
        // A fresh id per turn from the current file time, passed with the action analytics below.
        LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.TacticId = DateTime.Now.ToFileTime().ToString();

        // Clears the previous turn's damage and skill roll before anything reads them.
        _damageDone = 0;
        _elementalDamageDone = 0;
        skillModifier = 0;
        _triggeringWarriorIndex = OpponentTagMechanic.Instance.WarriorIndex;
        RadialLootController.Instance.OnMechanicStart();
        _DebugRatings = new int[3];
        var specialChoices = new List<SpecialChoice>();
        // Only PVP puts the regular strike into the candidate list, scored by whether it would
        // kill.
        if (FightInfo.LocationType == MapLocation.LocationType.PVP)
        {
            specialChoices.Add(new SpecialChoice { _Choice = -1, _Rating = RegularStrikeRating });
        }

        foreach (int i in OpponentTagMechanic.Instance.LivingOpponentIndices)
        {
            //only calculate the apropriate value if the power settings are a real power not null
            if (FightInfo.OpponentWarriors[i]._OpponentFightSettings._Special == null || (FightInfo.OpponentWarriors[i]._OpponentFightSettings._Special as NoSpecialSettings) != null) continue;

            SpecialSettings specialSettings = FightInfo.OpponentWarriors[i]._OpponentFightSettings._Special;
            Debug.Log("Special Settings for " + i + " " + specialSettings);
            Mechanic mech = specialSettings.GetMechanic<Mechanic>(WarriorType.Opponent);
            if (mech != null)
            {
                specialSettings.PushSettingsToMechanic(WarriorType.Opponent, i);
                bool isStunned = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetIsStunned(WarriorType.Opponent, i);
                // A stunned warrior scores 0 and so drops out below.
                int rating = isStunned ? 0 : mech.SpecialRating(i);
                _DebugRatings[i] = rating;
                // A special is affordable only if its segment cost fits the current, possibly
                // fractional, segments. For example, a cost of 1 needs at least 3 chunks at 3 per
                // segment.
                if (rating > 0 && specialSettings._ManaCost <= _OpponentMana.ManaSegments)
                {
                    specialChoices.Add(new SpecialChoice { _Choice = i, _Rating = rating });
                }
            }
        }
        int specialChoice = -1;
        // PVP sorts by rating, highest first, and picks at random among every candidate tied for
        // the top. If the regular strike is picked, the choice stays -1 and a regular strike
        // follows.
        if (FightInfo.LocationType == MapLocation.LocationType.PVP)
        {
            specialChoices.Sort((sc1, sc2) => sc2._Rating.CompareTo(sc1._Rating));
            List<int> choices = new List<int>();
            for (int i = 0; i < specialChoices.Count; ++i)
            {
                if (specialChoices[i]._Rating == specialChoices[0]._Rating)
                {
                    choices.Add(specialChoices[i]._Choice);
                }
            }
            specialChoice = choices.Count > 0 ? RandomGenerators.RandomOne(choices) : -1;
        } else {
            // Outside PVP, any affordable special with a positive rating may be picked at random.
            // Because no regular-strike entry exists, any candidate means a special.
            specialChoice = specialChoices.Count > 0 ? RandomGenerators.RandomOne(specialChoices)._Choice : -1;
        }
        if (specialChoice >= 0  && _Settings._TaggingEnabled && !_TurnOffSpecials)
        {
            // If another warrior owns the special, it is tagged in first and the special fires
            // from OnTagoutComplete. FinishedMechanic runs immediately in both branches.
            if (specialChoice != OpponentTagMechanic.Instance.WarriorIndex)
            {
                OpponentTagMechanic.Instance.TagoutComplete += OnTagoutComplete;
                OpponentTagMechanic.Instance.TriggerTag(specialChoice);
                FinishedMechanic();
            } else {
                TriggerSpecial();
                FinishedMechanic();
            }
            // The cost is paid after FinishedMechanic has already collected this turn's mana. For
            // example, from a full 6 chunks the collection clamps at 6, then a cost of 1 leaves 3.
            int cost = FightInfo.OpponentWarriors[specialChoice]._OpponentFightSettings._Special._ManaCost;
            _OpponentMana.UseManaSegment(cost);
            if (_LocalCounterBlowActive)
            {
                LocalCounterBlow l = Mechanic.GetMechanic("LocalCounterBlow") as LocalCounterBlow;
                if (l != null)
                {
                    l.EnemyDoingSpecialAttack();
                }
                _LocalCounterBlowActive = false;
            }
        }
        else
        {
            
            // Regular-strike path: the skill roll scales every damage figure below.
            skillModifier = RandomSkillModifier.Value;
            
            WA.fight_action_performed(FightInfo.FightId, "opponent", OpponentTagMechanic.Instance.WarriorIndex, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.TacticId, "NormalAttack");

            TrinketController.Instance.WarriorAboutToPerformAttack(
                WarriorType.Opponent, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.OpponentWarriorIndex, 
                WarriorType.Local, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.LocalWarriorIndex);

            
            // The bonus percentage is set only when this roll passes; otherwise it keeps the 0
            // left by the last FinishedMechanic.
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPercentageChanceOfPerformingAdditionalDamage(WarriorType.Opponent))
            {
                _percentageAdditionalDamageToApply = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPercentageAdditionalDamageToApply(WarriorType.Opponent);
            }

            _damageDone = WarriorDamage.GetTotalDamage(skillModifier, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetAttack(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElementalAttack(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPhysicalDamageProportionAfterArmour(WarriorType.Local), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Local), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElementalDefence(WarriorType.Local));
            _elementalDamageDone = WarriorDamage.GetElementalDamage(skillModifier, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElementalAttack(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPhysicalDamageProportionAfterArmour(WarriorType.Local), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Local), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElementalDefence(WarriorType.Local));

            // A positive percentage adds damage and a negative one reduces it. For example, 100
            // damage at 0.2 becomes 120, and at -0.2 it becomes 80.
            float additionalDamageToApply = _damageDone * _percentageAdditionalDamageToApply;
            _damageDone += additionalDamageToApply;

            additionalDamageToApply = _elementalDamageDone * _percentageAdditionalDamageToApply;
            _elementalDamageDone += additionalDamageToApply;

            // Poison is handed to the EnemyPoison mechanic with the warrior's percentage and turn
            // count, and applied with the same skill roll.
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPercentageChanceOfPerformingAdditionalPoisonDamage(WarriorType.Opponent))
            {
                EnemyPoison poison = Mechanic.GetMechanic("EnemyPoison") as EnemyPoison;
                poison._DamagePerTurnAsPercentOfAttack = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetAdditionalPoisonDamagePercentage(WarriorType.Opponent);
                poison._Turns = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetAdditionalPoisonDamageNumberOfTurns(WarriorType.Opponent);
                poison.ApplyPoison(skillModifier);
                Debug.Log("<color=yellow>Applying poison: Damage per turn = " + (poison._DamagePerTurnAsPercentOfAttack * 100) + "% Turns = " + poison._Turns + " </color>");
                _poisonWasApplied = true;
            }

            // Only raises a flag, read through ShouldStealWarriorMana and cleared by
            // FinishedMechanic.
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPercentageChanceOfStealingMana(WarriorType.Opponent))
            {
                _shouldStealWarriorMana = true;
                Debug.Log("<color=yellow>Opponent should steal mana from warrior.</color>");
            }

            // A counter blow or a charged warrior cuts the turn short: the timeline isn't played
            // and the mechanic finishes here, with the stored damage already scaled. Otherwise the
            // timeline plays, and applying damage and finishing are left to later calls such as
            // OpponentAttackMechanicEvents.Trigger.
            if (_LocalCounterBlowActive || WarriorCanShock)
            {
                if (_LocalCounterBlowActive)
                {
                    LocalCounterBlow l = Mechanic.GetMechanic("LocalCounterBlow") as LocalCounterBlow;
                    if (l != null)
                    {
                        l.EnemyDoingStandardAttack();
                        // The counter blow multiplier scales both physical and elemental damage.
                        float damage = _damageDone * l.OpponentAttackMultiplier;
                        float elementalDamage = _elementalDamageDone * l.OpponentAttackMultiplier;
                        Debug.Log(string.Format("<color=yellow>Damage reduced from {0} + {1} to {2} + {3}</color>" ,_damageDone, _elementalDamageDone, damage, elementalDamage));
                        _damageDone = damage;
                        _elementalDamageDone = elementalDamage;
                    }
                    _LocalCounterBlowActive = false;
                }
                
                if (WarriorCanShock)
                {
                    LocalShockStorm shockStorm = Mechanic.GetMechanic("LocalShockStorm") as LocalShockStorm;
                    if (shockStorm != null)
                    {
                        shockStorm.OpponentRegularAttack();
                        // The shock storm multiplier scales only _damageDone, not the elemental
                        // part.
                        _damageDone *= shockStorm.OpponentAttackStrengthMultiplier;
                    }
                }
                FinishedMechanic();
            }
            else
            {
                _Timelines._StartTimeline.Play(true);
            }
            
            // Uses the damage after every modifier, so the loot spawns can react before the damage
            // lands.
            if (LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.WarriorWillDieFromDamage(WarriorType.Local, _damageDone))
            {
                BattleController.Instance.AboutToLose = true;
            }
        }
    }

    /// <summary>
    /// Unsubscribes first so the handler runs once per tag-out.
    /// </summary>
    private void OnTagoutComplete()
    {
        OpponentTagMechanic.Instance.TagoutComplete -= OnTagoutComplete;
        TriggerSpecial();
    }

    /// <summary>
    /// Uses _Settings._EnemySpecial and the current OpponentWarriorIndex, then queues that
    /// special's mechanic. If no enemy special is set, nothing happens.
    /// </summary>
    void TriggerSpecial()
    {

        if (_Settings._EnemySpecial != null)
        {
            WA.fight_action_performed(FightInfo.FightId, "opponent", OpponentTagMechanic.Instance.WarriorIndex, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.TacticId,  _Settings._EnemySpecial.GetMechanic(WarriorType.Opponent).MechanicName);

            SpecialAnnouncement.Instance.Show(_Settings._EnemySpecial.NameDuringBattle(WarriorType.Opponent));
            _Settings._EnemySpecial.PushSettingsToMechanic(WarriorType.Opponent, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.OpponentWarriorIndex);
            _Settings._EnemySpecial.GetMechanic<Mechanic>(WarriorType.Opponent).PriorityQueue();
        }
    }

    /// <summary>
    /// Rates a regular strike at a fixed 0.9 skill modifier. It returns the configured kill rating
    /// if that damage would exceed the local warrior's health, and the survive rating otherwise.
    /// </summary>
    private int RegularStrikeRating
    {
        get 
        {
            var damage = WarriorDamage.GetTotalDamage(0.9f, LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetAttack(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElementalAttack(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetPhysicalDamageProportionAfterArmour(WarriorType.Local), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Local), LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElementalDefence(WarriorType.Local));
            if (damage > LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetHealth(WarriorType.Local)) 
            {
                return SingletonAsset<SpecialAISettings>.Instance._RegularStrikeKill;
            } else {
                return SingletonAsset<SpecialAISettings>.Instance._RegularStrikeSurvive;
            }
        }
    }

    /// <summary>
    /// Collects mana and clears the bonus-damage, poison and steal flags, so they only describe the
    /// turn just ended.
    /// </summary>
    public override void FinishedMechanic() {
        _OpponentMana.CollectMana();
        _percentageAdditionalDamageToApply = 0;
        _poisonWasApplied = false;
        _shouldStealWarriorMana = false;
        RadialLootController.Instance.OnMechanicEnd();
        base.FinishedMechanic();
    }
    
    public void DisableMechanic() {
        _disabled = true;
    }

    /// <summary>
    /// With preventWarriorDeath, lethal damage is cut to health minus 0.01. For example, 80 damage
    /// against 50 health becomes 49.99, leaving the warrior barely alive.
    /// </summary>
    public void ApplyDamage(bool preventWarriorDeath)
    {
        if (preventWarriorDeath && LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.WarriorWillDieFromDamage(WarriorType.Local, _damageDone))
        {
            _damageDone = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetHealth(WarriorType.Local)-0.01f;
        }
        ApplyDamage();
    }

    public override void ApplyDamage() {
        // Recomputed from the final damage, which may differ from the estimate made in
        // StartMechanic.
        BattleController.Instance.AboutToLose = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.WarriorWillDieFromDamage(WarriorType.Local, _damageDone);
        var percentageOfElementalDamage = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent);
        var elementalDamageStr = ElementalBuffController.GetElementalDamageString(percentageOfElementalDamage, _elementalDamageDone);
        LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.ApplyDamage(WarriorType.Local, _damageDone, _elementalDamageDone, elementalDamageStr, true);
        // Overflow effects need a perfect strike that drops the local warrior to 0 health or
        // below. skillModifier is reset first so they can't run again for the same strike.
        if (skillModifier == 1 && LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetHealth(WarriorType.Local) <= 0)
        {
            skillModifier = 0;

            if (LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.WarriorShouldApplyRemainingDamageToNextAdversary(WarriorType.Opponent))
            {
                LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.ApplyRemainingDamageToNextWarrior(WarriorType.Local);
            }
            if (LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.TeamShouldReceiveRemainingDamageAsHealth(WarriorType.Opponent))
            {
                LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.ApplyRemainingDamageToTeamAsHealth(WarriorType.Opponent);
            }
        }
    }

    public override void SpawnHearts() 
    {
        // Hearts drop normally. When the local side is about to lose but still has a living
        // warrior, power segments drop instead, and when all are dead nothing drops.
        if (!BattleController.Instance.AboutToLose)
        {
            RadialLootController.Instance.SpawnLoot(_damageDone, LootType.Heart);
        } 
        else if (!LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.AreAllLocalWarriorsDead())
        {
            RadialLootController.Instance.SpawnLoot(_damageDone, LootType.PowerSegment);
        }
    }
    
    public void SpawnMana()
    {
        if (!BattleController.Instance.AboutToLose)
        {
            RadialLootController.Instance.SpawnLoot(_damageDone, LootType.PowerSegment);
        }
    }
    
    /// <summary>
    /// Changes the bonus-chunk chance additively: true adds percentageChance and false subtracts
    /// the same amount, so a matching pair of calls cancels out.
    /// </summary>
    public void SpawnAdditionalManaChunk(bool shouldSpawn, float percentageChance)
    {
        if (shouldSpawn)
        {
            _OpponentMana._percentageChanceOfAdditionalManaChunk += percentageChance;
        } 
        else
        {
            _OpponentMana._percentageChanceOfAdditionalManaChunk -= percentageChance;
        }
    }
}
