/*
 * Checks economy helpers: gold and XP awards that scale with the highest unlocked map, the gem
 * price of coins, and a curve-shaped random distribution over a numeric range.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EconomyTests
    {
        [Fact]
        public void ScalingCurrencyFollowsTheHighestUnlockedMapsGrindAwardAndCoinsArePricedInTiers()
        {
            _ = Scene.Server;
            // HighestMapUnlocked is saved game state, so the old value is kept and restored after
            // the checks.
            int unlocked = MapSaveGame.Instance.HighestMapUnlocked;
            MapSaveGame.Instance.HighestMapUnlocked = 0;
            ScalingSoftCurrency gold = new ScalingSoftCurrency { _CurrencyMultiple = 1.5f };
            // With a multiple of 1.5 at map 0, gold is 150 with a maximum of 375 and XP is 45;
            // unlocking map 1 raises gold to 375.
            Assert.Equal((150, 375, 45), (gold.Value, gold.MaxValue, new ScalingXP { _XPMultiple = 1.5f }.Value));
            MapSaveGame.Instance.HighestMapUnlocked = 1;
            Assert.Equal(375, gold.Value);
            MapSaveGame.Instance.HighestMapUnlocked = unlocked;

            // 50 coins at 0.02 gems and 70 at 0.01 make 1.7 gems, rounded; anything under a gem costs one
            Assert.Equal((2, 1, 3), (EconomyHelpers.HardCurrencyCostOfCoins(120, 1f), EconomyHelpers.HardCurrencyCostOfCoins(0, 1f), EconomyHelpers.HardCurrencyCostOfCoins(120, 1.5f)));
        }

        [Fact]
        public void ADistributionSamplesItsCurveOverItsValueSpaceAndDrawsValuesWhereTheCurveIsHigh()
        {
            // The curve is 0 up to 0.5 and 1 from just after, over values 10 to 20.
            Distribution distribution = new Distribution
            {
                _ValueSpace = new Distribution.ValueSpace { _Min = 10, _Max = 20 },
                _Data = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0), new Keyframe(0.5001f, 1), new Keyframe(1, 1))
            };
            // 12 is a fifth of the way through the range, where the curve is 0, and 18 is four
            // fifths, where it is 1; 11 falls where the curve is 0, so Pass fails.
            Assert.Equal((0f, 1f), (distribution.Sample(12), distribution.Sample(18)));
            Assert.False(distribution.Pass(11));
            // Twenty draws all land in the upper half, 15 to 20, where the curve is high.
            for (int i = 0; i < 20; i++)
                Assert.InRange(distribution.GetValue(), 15f, 20f);
        }
    }
}
