/*
 * Runs one long purchase scenario with console output captured, reading the purchaser's log lines
 * to tell an uninitialized store from an initialized one. Buys without a paid purchase must fail
 * and change no save. Buys made after PayNextPurchase must grant levels, vehicles or Noads, and
 * the LevelSelection offers must hide to match. Each step builds on the saves the step before
 * left, except where the save is cleared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : Scenes
{
    [Fact]
    public void PurchasesAreRefusedUnpaidAndPaidOnesGrantWhatTheScreensRead()
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        // Console output is captured so the log lines can be checked; the finally block restores
        // the old writer even when an assertion fails.
        Console.SetOut(output);
        try
        {
            // The constructor's Menu load has already set up the store, so it is cleared again to
            // see restore refused while uninitialized.
            ForgetStore();
            Run("send Purchaser RestorePurchases");
            Assert.Contains("RestorePurchases FAIL. Not initialized.", output.ToString());
            Run("load Menu");
            Assert.Contains("OnInitialized: PASS", output.ToString());
            // No purchase has been paid yet, so each of the four buys must fail and grant nothing.
            foreach (string buy in new[] { "BuyNonConsumableDeactivatads", "BuyConsumablecreditBuses", "BuyConsumablecreditLevels", "BuyConsumablecreditBusesandLevels" })
                Run("send Purchaser " + buy);
            Assert.Equal(4, output.ToString().Split("OnPurchaseFailed").Length - 1);
            Assert.False(PlayerPrefs.HasKey("Noads"));
            Assert.Equal("1000000000", PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought));
            Assert.Equal(1, Levels);

            Run("send Purchaser RestorePurchases");
            Assert.Contains("Not supported on this platform", output.ToString());
            // Restore is refused on this platform, and five seconds later Noads is still unset.
            Run("wait 5.1");
            Assert.False(PlayerPrefs.HasKey("Noads"));

            var purchaser = Find("Purchaser").GetComponent<Purchaser>();
            // With PayNextPurchase called before a buy, the buy grants its content: all 25 levels
            // here, then all vehicles.
            UnityPurchasing.PayNextPurchase();
            purchaser.BuyConsumablecreditLevels();
            Assert.Equal(25, Levels);
            Run("load LevelSelection");
            Assert.Null(Find("AllLevelsOffer"));
            Assert.NotNull(Find("AllCarsOffer"));

            UnityPurchasing.PayNextPurchase();
            purchaser.BuyConsumablecreditBuses();
            Assert.Equal("1111111111", PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought));
            Run("load LevelSelection");
            Assert.Null(Find("AllCarsOffer"));
            Assert.Null(Find("AllCarsAndLevelsOffer"));

            // Clearing the save shows the combined purchase granting both levels and vehicles from
            // a fresh save.
            PlayerPrefs.DeleteAll();
            UnityPurchasing.PayNextPurchase();
            purchaser.BuyConsumablecreditBusesandLevels();
            Assert.Equal(25, Levels);
            Assert.Equal("1111111111", PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought));

            // An unknown product id must grant nothing.
            purchaser.ProcessPurchase(new PurchaseEventArgs(new Product { definition = new ProductDefinition { id = "unknown" } }));
            Assert.False(PlayerPrefs.HasKey("Noads"));
            UnityPurchasing.PayNextPurchase();
            purchaser.BuyNonConsumable();
            Assert.Equal(1, PlayerPrefs.GetInt("Noads"));

            // Reloading Menu with Noads at 0 sets it back to 1 between 4.9 and 5.1 seconds.
            PlayerPrefs.SetInt("Noads", 0);
            Run("load Menu", "wait 4.9");
            Assert.Equal(0, PlayerPrefs.GetInt("Noads"));
            Run("wait 0.2");
            Assert.Equal(1, PlayerPrefs.GetInt("Noads"));
        }
        finally
        {
            Console.SetOut(stdout);
        }
    }
}
