/*
 * Static per-fight record of coins, XP, loot, strikes, shields and decision times. Reset is called
 * at the start of a fight; it marks the fight as initialised and swaps in fresh lists and a new
 * FightStatsData. Gameplay and loot items then feed samples through StrikePerformed,
 * ShieldPerformed, DecisionTaken and the loot counters. Displays read the getters, which scale
 * strike values to percentages. The battle grade is built from the weakest of three normalised
 * stats, passed through a settings curve and used to pick a symbol. Obscured types convert
 * implicitly to int and float.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class FightStats
{
    public static List<CraftingMaterial>    CollectedCraftingMaterials;
    public static List<CraftingMaterial>    AwardedCraftingMaterials;

    /// <summary>
    /// These -1 values are returned by the loot and decision-time getters when _fightStatData is
    /// null.
    /// </summary>
    private static ObscuredInt      NO_VALUE_INT    = -1;
    private static ObscuredFloat    NO_VALUE_FLOAT  = -1.0f;
    /// <summary>
    /// Each array has three slots, and Reset leaves all three arrays untouched.
    /// </summary>
    public static int[] TotalXpAtStartOfFight       = new int[3];
    public static int[] TotalXpAwarded              = new int[3];
    public static int[] XpLevelAtStartOfFight       = new int[3];

    public static ObscuredInt PlayerLevelAtStartOfFight = 0;
    public static ObscuredInt PlayerXpAtStartOfFight    = 0;

    public static bool WonFight                     { get; set; }
    /// <summary>
    /// This stays false until Reset has run at least once. After that it is true whenever WonFight
    /// is false.
    /// </summary>
    public static bool LostLastFight                { get { return _fightInitialised && WonFight == false; } }


    public static ObscuredInt TotalCoinsAtStartOfFight          { get; set; }
    public static ObscuredFloat FloatCoins                      { get; set; }
    /// <summary>
    /// Mathf.RoundToInt rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    public static ObscuredInt IntCoins                          { get { return Mathf.RoundToInt(FloatCoins); } }
    public static ObscuredFloat FloatCoinsNotAwarded            { get; set; }
    public static ObscuredInt CoinsAlreadyAwarded               { get; set; }

    public static ObscuredInt WinningCoins                      { get; set; }
    public static ObscuredInt Xp                                { get; set; }   // see PlayerLevelData.GetXPDisplayText
    public static ObscuredInt WarriorXPAlreadyAwarded           { get; set; }
    public static bool DoubleXpAwarded                          { get; set; }

    public static ObscuredInt PlayerXP                          { get; set; }
    public static ObscuredInt PlayerXPAlreadyAwarded            { get; set; }

    public static ObscuredInt TimeBonus                         { get; set; }
    public static bool HasNewItemsInForge                       { get; set; }
    public static bool WonCollectible                           { get; set; }
    public static bool WonRune                                  { get; set; }

    /// <summary>
    /// Strike and after-touch values are multiplied by 100 for display, so a best strike of 0.735
    /// reads as 73.5.
    /// </summary>
    public static ObscuredFloat BestStrike                      { get { return _fightStatData._bestStrike * 100.0f; } }
    public static ObscuredFloat AverageStrike                   { get { return _fightStatData._averageStrike.value * 100.0f; } }
    public static ObscuredFloat LastStrike                      { get { return _fightStatData._lastStrike * 100.0f; } }
    public static ObscuredFloat AfterTouch                      { get { return _fightStatData._afterTouch * 100.0f; } }
    public static ObscuredInt TotalGoodLootSpawned              { get { return _fightStatData != null ? _fightStatData._totalGoodLootSpawned    : NO_VALUE_INT; } }
    public static ObscuredInt TotalGoodLootCollected            { get { return _fightStatData != null ? _fightStatData._totalGoodLootCollected  : NO_VALUE_INT; } }
    /// <summary>
    /// The divisor is at least 1, so nothing spawned gives 0 rather than a division by zero. The
    /// multiply makes it float division: 3 collected of 4 spawned gives 75.
    /// </summary>
    public static ObscuredFloat ProportionLootCollected         { get { return 100.0f * (int)TotalGoodLootCollected / Mathf.Max(1, (int)TotalGoodLootSpawned); } }
    public static ObscuredFloat AverageDecisionTime             { get { return _fightStatData != null ? _fightStatData._decisionTime.value : NO_VALUE_FLOAT; } }

    /// <summary>
    /// This is set only by Reset and read by LostLastFight.
    /// </summary>
    private static bool _fightInitialised                       = false;

    // Call this on entering the dungeon / starting fight
    public static void Reset()
    {
        _fightInitialised                       = true;

        // Reset leaves TotalCoinsAtStartOfFight, WonFight and the XP arrays unchanged.
        FloatCoins = 0f;
        FloatCoinsNotAwarded = 0f;
        CoinsAlreadyAwarded = 0;
        Xp = 0;
        WarriorXPAlreadyAwarded = 0;
        DoubleXpAwarded = false;

        PlayerXP = 0;
        PlayerXPAlreadyAwarded = 0;

        WinningCoins = 0;
        // New lists replace the old ones rather than clearing them, so any reference kept
        // elsewhere to last fight's list keeps its contents.
        CollectedCraftingMaterials = new List<CraftingMaterial>();
        AwardedCraftingMaterials = new List<CraftingMaterial>();
        TimeBonus = 0;
        WonCollectible = false;
        WonRune = false;
        HasNewItemsInForge = false;

        // A fresh FightStatsData also restarts both running averages at zero samples and zeroes
        // the loot counters.
        _fightStatData = new FightStatsData();
        _fightStatData._bestStrike      = 0f;
        _fightStatData._lastStrike      = 0f;
        _fightStatData._bestShield      = 0f;
        // -1 marks that no shield has been recorded yet; ShieldPerformed checks for it.
        _fightStatData._averageShield   = -1f;
        _fightStatData._lastShield      = 0f;
        _fightStatData._airStrikes      = new int[3];

        PlayerLevelAtStartOfFight = 0;
        PlayerXpAtStartOfFight = 0;
    }

    /// <summary>
    /// Strikes 0.5 then 0.9 leave last 0.9, best 0.9 and average 0.7.
    /// </summary>
    public static void StrikePerformed(float strikeValue)
    {
        _fightStatData._lastStrike      = strikeValue;
        _fightStatData._bestStrike      = Mathf.Max(_fightStatData._bestStrike, strikeValue);

        _fightStatData._averageStrike.Sample(strikeValue);
    }

    // Call this when after touch performed
    public static void AfterTouchPerformed(float afterTouchPercentage)
    {
        _fightStatData._afterTouch = afterTouchPercentage;
    }
    
    // Call this on every shield that connects
    public static void ShieldPerformed(float shieldValue)
    {
        _fightStatData._lastShield      = shieldValue;
        _fightStatData._bestShield      = Mathf.Max(_fightStatData._bestShield, shieldValue);

        // The first shield is taken as it is. Each later one is averaged with the previous value,
        // so recent shields weigh most: shields of 0.4, 0.8 and 1.0 give 0.4, then 0.6, then 0.8.
        if (_fightStatData._averageShield < 0.0f)
        {
            _fightStatData._averageShield = shieldValue;
        }
        else
        {
            _fightStatData._averageShield   = (_fightStatData._averageShield + shieldValue) * 0.5f;
        }
    }

    // Call this each time the player takes a decision
    public static void DecisionTaken(float timeSpentThinking)
    {
        _fightStatData._decisionTime.Sample(timeSpentThinking);
    }

    /// <summary>
    /// These counters feed ProportionLootCollected and the collection term of WorstStatistic. Coin
    /// and crafting loot call GoodLootCollected when collected.
    /// </summary>
    public static void GoodLootSpawned()
    {
        ++(_fightStatData._totalGoodLootSpawned);
    }

    public static void GoodLootCollected()
    {
        ++(_fightStatData._totalGoodLootCollected);
    }

    public class RunningAverage
    {
        public ObscuredInt      numSamples  = 0;
        public ObscuredFloat    value       = 0f;

        public RunningAverage()
        {}

        /// <summary>
        /// This keeps an incremental mean without storing the samples.
        /// </summary>
        public void Sample(float sample)
        {
            // The pre-increment raises numSamples before it is used as the divisor. For example,
            // value 0.5 over 2 samples plus a sample of 0.8 gives (1.0 + 0.8) / 3 = 0.6 with
            // numSamples 3.
            value = ((float)value * (int)numSamples + sample) / (int)(++numSamples);
        }
    }

    public class FightStatsData
    {
        public ObscuredFloat    _bestStrike;
        public RunningAverage   _averageStrike  = new RunningAverage();
        public ObscuredFloat    _lastStrike;
        public ObscuredFloat    _bestShield;
        public ObscuredFloat    _averageShield; // this one bears no numSamples member, because who really cares?
        public ObscuredFloat    _lastShield;
        public ObscuredFloat    _afterTouch;

        public ObscuredInt      _totalGoodLootSpawned   = 0;
        public ObscuredInt      _totalGoodLootCollected = 0;

        public ObscuredInt      _cumulativePerfectHits  = 0;
        public SkillFeedback.SkillGrade _lastHitGrade   = SkillFeedback.SkillGrade.Normal;

        public int[]            _airStrikes             = new int[3];

        public RunningAverage   _decisionTime           = new RunningAverage();
    }

    /// <summary>
    /// This instance exists before the first Reset, so calls made earlier still have an object to
    /// write to. Reset replaces it.
    /// </summary>
    public static FightStatsData _fightStatData = new FightStatsData();
    

    /// <summary>
    /// Each stat is mapped by InverseLerp onto 0..1 between its settings bounds and clamped, and
    /// the lowest of the three is returned. For example, accuracy 0.8 between 0.2 and 1.0 gives
    /// 0.75. Decision time is passed worst-then-best, so with worst 5 and best 1, a time of 2 gives
    /// (2-5)/(1-5) = 0.75.
    /// </summary>
    public static ObscuredFloat WorstStatistic
    {
        get
        {
            float   fightAccuracy       = Mathf.InverseLerp(BattleRankSettings.Instance._MinAccuracyRating,     BattleRankSettings.Instance._MaxAccuracyRating,             _fightStatData._averageStrike.value);
            float   fightCollection     = Mathf.InverseLerp(BattleRankSettings.Instance._MinPickupsCollected,   BattleRankSettings.Instance._MaxPickupsCollected,           (float)(int)_fightStatData._totalGoodLootCollected / (float)(int)_fightStatData._totalGoodLootSpawned);
            float   fightDecisionSpeed  = Mathf.InverseLerp(BattleRankSettings.Instance._WorstReactionTime,     BattleRankSettings.Instance._BestReactionTime,             _fightStatData._decisionTime.value);

            return Mathf.Min(fightAccuracy, fightCollection, fightDecisionSpeed);
        }
    }

    public static ObscuredFloat GradingCurveSample
    {
        // The curve output is clamped so the grade index computed from it stays within the symbol
        // array.
        get { return Mathf.Clamp01(BattleRankSettings.Instance._GradingCurve.Evaluate(WorstStatistic)); }
    }

    public static string BattleGrade
    {
        // The index is truncated, not rounded. With 5 symbols, a sample of 0.9 gives (int)3.6 = 3,
        // and only a sample of exactly 1 reaches the last symbol.
        get { return BattleRankSettings.Instance._GradeSymbols[(int)(GradingCurveSample * (BattleRankSettings.Instance._GradeSymbols.Length - 1))]; }
    }   

    public static ObscuredInt BattleGradeIndex
    {
        // Scales by Length - 1, as BattleGrade does, so it is the index of the symbol shown.
        get { return (int)(GradingCurveSample * (BattleRankSettings.Instance._GradeSymbols.Length - 1)); }
    }   

}
