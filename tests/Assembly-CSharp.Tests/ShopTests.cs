/*
 * Tests the shop against the scene that Scene builds once: the store's product list and prices, a
 * declined and a paid purchase, the pending-purchase file, the special offer and talisman prices.
 * Every test reaches the scene through Shop or Scene.Server first, so Scene's static constructor
 * has built the scene before anything else runs. Player stats, the offer's _Purchased flag and the
 * GoogleIAB statics outlive a test, so each test puts back what it changes. The outcome of a
 * payment comes from GoogleIAB.PaymentTaken. The tests leave it returning false and set it to true
 * only around a purchase.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Reading Scene.Server runs Scene's static constructor, so the scene exists before the
        /// shop singleton is looked up.
        /// </summary>
        static WarriorsIAP Shop { get { _ = Scene.Server; return SceneSingleton<WarriorsIAP>.Instance; } }

        /// <summary>
        /// This is the label the shop writes its busy text into, such as "Purchasing" while a
        /// purchase is under way.
        /// </summary>
        static UILabel Busy { get { return Shop._BusyMessage; } }

        [Fact]
        public void TheShopListsTheStoresProductsWithTheirPricesOrSaysPaymentsAreOff()
        {
            // Waits up to the default 200 frames for the store to list its products. Prices and
            // purchases need that list.
            Assert.True(Scene.RunUntil(() => Shop.HasProducts));
            Assert.Equal("0.99 GBP", Shop.GetFormatedPrice("gems_small"));
            Assert.True(Shop.HasProduct("special_offer_starter"));
            Assert.False(Shop._BusyPanel.gameObject.activeSelf);

            // A second shop on its own object, with its busy widgets and texts added by hand,
            // shows the path taken when billing is unavailable.
            GameObject device = new GameObject("No Store");
            WarriorsIAP noStore = device.AddComponent<WarriorsIAP>();
            noStore._BusyPanel = device.AddComponent<UIPanel>();
            noStore._BusyMessage = device.AddComponent<UILabel>();
            noStore._BusySprite = device.AddComponent<UISprite>();
            noStore._RequestProducts = new TranslatableString { _Text = "Asking" };
            noStore._PaymentsDisabled = new TranslatableString { _Text = "Payments are off" };
            // BillingAvailable is static, so finally sets it back. Left false, it would change
            // every later test of the real shop.
            GoogleIAB.BillingAvailable = false;
            try
            {
                // Selecting the tab asks for products. With billing off, the busy label should
                // reach the payments-off text within 20 frames, and no products are listed.
                noStore.TabSelected(true);
                Assert.True(Scene.RunUntil(() => noStore._BusyMessage.text == "Payments are off", 20));
                Assert.False(noStore.HasProducts);
            }
            finally
            {
                GoogleIAB.BillingAvailable = true;
                UnityEngine.Object.Destroy(device);
                // Destroy takes effect at the end of a frame, so this frame removes the object
                // before the next test runs.
                PlayerLoop.RunFrame();
            }
        }

        [Fact]
        public void AnUnpaidPurchaseFailsAndGrantsNothingWhileAPaidOneIsValidatedConsumedAndGrantedOnce()
        {
            Assert.True(Scene.RunUntil(() => Shop.HasProducts));
            SpecialOfferShopItem offer = PlayerStats.Instance.SpecialOfferShopItem;
            offer._Purchased = false;
            // The starting gems and the server's validation count are recorded, so the checks
            // below stay relative to whatever earlier tests left.
            int gems = PlayerStats.Instance.Gems, validated = Scene.Server.ValidatedPurchases.Count;

            // With PaymentTaken false the payment is declined. The busy text and the input block
            // are set before PurchaseItem returns. Within 20 frames the panel closes, no gems are
            // granted, the offer stays unpurchased and the decline code is logged.
            Shop.PurchaseItem("special_offer_starter");
            Assert.Equal("Purchasing", Busy.text);
            Assert.True(UICamera.disableAllInput);
            Assert.True(Scene.RunUntil(() => !Shop._BusyPanel.gameObject.activeSelf, 20));
            Assert.Equal(gems, PlayerStats.Instance.Gems);
            Assert.False(offer._Purchased);
            Assert.True(Scene.Logged("IAP : Purchase failed. Payment declined:-1005 : UserCancelled"));

            // Payment now goes through. The finally block resets it even if the wait fails.
            GoogleIAB.PaymentTaken = productId => true;
            try
            {
                Shop.PurchaseItem("special_offer_starter");
                Assert.True(Scene.RunUntil(() => Scene.Logged("IAP : User purchased :special_offer_starter"), 20));
            }
            finally
            {
                GoogleIAB.PaymentTaken = productId => false;
            }
            // A condition that never holds just runs five frames. This gives validation,
            // consumption and granting time to finish after the log line.
            Scene.RunUntil(() => false, 5);
            // The starter offer adds 250 gems, the server sees exactly one more validation and the
            // pending file is back to "{}".
            Assert.Equal(gems + 250, PlayerStats.Instance.Gems);
            Assert.True(offer._Purchased);
            Assert.Equal(validated + 1, Scene.Server.ValidatedPurchases.Count);
            Assert.Equal("{}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PendingPurchases")));
            Assert.False(Shop._BusyPanel.gameObject.activeSelf);
            // Clears the flag so the special offer test starts from an unpurchased offer.
            offer._Purchased = false;
        }

        [Fact]
        public void APendingPurchaseIsWrittenWithItsStatusAndReadBackAfterARestart()
        {
            Assert.True(Scene.RunUntil(() => Shop.HasProducts));
            string pending = Path.Combine(Application.persistentDataPath, "PendingPurchases");
            // Payment is taken only for the purchase call and a single frame, which leaves the
            // purchase paid but not yet consumed.
            GoogleIAB.PaymentTaken = productId => true;
            try
            {
                Shop.PurchaseItem("gems_large");
                PlayerLoop.RunFrame();
            }
            finally
            {
                GoogleIAB.PaymentTaken = productId => false;
            }
            // paid, not yet consumed: the purchase waits in the file as it would over a restart
            Assert.Contains("\"gems_large\":{\"_Status\":\"Consuming\"", File.ReadAllText(pending));

            // Selecting the tab again picks the waiting purchase back up. Within 20 frames the
            // file empties to "{}" and the log shows consumption before receipt verification.
            Shop.TabSelected(true);
            Assert.True(Scene.RunUntil(() => File.ReadAllText(pending) == "{}", 20));
            Assert.True(Scene.Logged("IAP : Purchase consumed, starting receipt verification..."));
        }

        [Fact]
        public void ASpecialOfferCountsDownItsShowsAndTimeAndTheShopShowsItWhileAvailable()
        {
            Assert.True(Scene.RunUntil(() => Shop.HasProducts));
            SpecialOfferShopItem offer = PlayerStats.Instance.SpecialOfferShopItem;
            offer._Purchased = false;
            ShopEntrySpecialOffers entry = PrefabSingleton<ShopPrefab>.Instance.GetComponentsInChildren<ShopEntrySpecialOffers>(true).Single();
            offer.StartOffer();
            // The expiry is set to 90 minutes ahead, so TimeLeft in seconds lies between 89*60 =
            // 5340 and 5400, allowing for time passing.
            offer._ExpiresOn = DateTime.UtcNow.AddMinutes(90);
            Assert.True(offer.Available);
            Assert.InRange(offer.TimeLeft, 89 * 60, 90 * 60);

            // Show(0) returns whether the entry is shown. One frame then fills its labels, and
            // just under 90 minutes reads "1h 29m".
            Assert.True(entry.Show(0));
            PlayerLoop.RunFrame();
            Assert.Equal("Starter pack", entry._TitleLabel.text);
            Assert.Equal("250 gems at a special price", entry._Description.text);
            Assert.Equal("1.99 GBP", entry._PurchaseButton.Label);
            Assert.StartsWith("1h 29m", entry._Timer.text);

            GameObject timer = new GameObject("Offer Timer");
            SetLabelToSpecialOfferTimer label = timer.AddComponent<SetLabelToSpecialOfferTimer>();
            // The timer label reads "0s" until its first update, and shows the countdown one frame
            // later.
            Assert.Equal("0s", timer.GetComponent<UILabel>().text);
            PlayerLoop.RunFrame();
            Assert.StartsWith("1h 29m", timer.GetComponent<UILabel>().text);

            // Three views use up this offer's shows, so it counts as expired, and Show returns
            // false and deactivates the entry.
            offer.SeenOffer();
            offer.SeenOffer();
            offer.SeenOffer();
            Assert.True(offer.Expired);
            Assert.False(entry.Show(0));
            Assert.False(entry.gameObject.activeSelf);
            UnityEngine.Object.Destroy(timer);
        }

        [Fact]
        public void ATalismansPriceComesFromItsRarityAndItsInfoFindsTheTalismanAndWarrior()
        {
            // A Rare talisman costs 400. The same rarity costs 200 when the item is not a
            // talisman.
            TalismanShopItem talisman = new TalismanShopItem { _IsTalisman = true, _Rarity = GachaData.eRarity.Rare };
            Assert.Equal(400, (int)talisman.Cost);
            talisman._IsTalisman = false;
            Assert.Equal(200, (int)talisman.Cost);

            CollectibleWarrior warrior = new CollectibleWarrior { _UniqueId = "w-7" };
            // The warrior goes into the collection so that TalismanInfo.Warrior can find it by id.
            // It is removed at the end.
            WarriorCollectionSaveGame.Instance.GetWarriors().Add(warrior);
            TalismanInfo info = new TalismanInfo { TalismanAssetName = "TrinketData/AngelRing2Trinket", WarriorID = "w-7" };
            // The talisman is loaded by its asset name, and this one is Epic. An unknown name
            // gives null.
            Assert.Equal(GachaData.eRarity.Epic, info.Talisman._Rarity);
            Assert.Same(warrior, info.Warrior);
            Assert.Null(new TalismanInfo { TalismanAssetName = "TrinketData/NoSuchTrinket" }.Talisman);
            WarriorCollectionSaveGame.Instance.GetWarriors().Remove(warrior);
        }
    }
}
