/*
 * Checks the gem economy: buying bullet sets, weapon upgrades, revives, the gem store and store
 * packs, through PlayerDetection, the purchase dialog and InApp. Player starts a Graveyard run
 * with the gem count saved under "DiamonNo" before the player is built, so that count is what the
 * player starts with. SavedGems starts a new run and reads the saved count back (-1 if none),
 * telling what was written to PlayerPrefs apart from StaticVariables.DiamonNo, which tests also
 * set directly without saving.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GemTests
{
    static PlayerDetection Player(int gems)
    {
        Build.Fresh("Graveyard");
        PlayerPrefs.SetInt("DiamonNo", gems);
        return Build.Player();
    }

    static int SavedGems()
    {
        Engine.Reset("Graveyard");
        return PlayerPrefs.GetInt("DiamonNo", -1);
    }

    [Theory]
    [InlineData(1, 1, "Pistol Bullet 1 Set")]
    [InlineData(2, 2, "ShotGun Bullet 1 Set")]
    [InlineData(3, 5, "Rifle Bullet 1 Set")]
    [InlineData(4, 10, "MachineGun Bullet 1 Set")]
    public void TheDialogShowsTheSetAtItsPriceAndBuyBulletTakesExactlyThat(int weapon, int price, string item)
    {
        // The player starts with exactly the price, so a purchase leaves 0.
        var p = Player(price);
        // Weapon numbers 1 to 4 pick the select method at index weapon - 1.
        new Action[] { p.PistolSelect, p.ShotGunSelect, p.RifleSelect, p.MachineGunSelect }[weapon - 1]();
        var buttons = new GameObject("buy bullets", typeof(EnableBuyBullets));
        // Four children, one per weapon; WeaponSelectId must leave only the chosen one active.
        for (int i = 0; i < 4; i++) Build.Obj("set" + i, buttons.transform);
        buttons.GetComponent<EnableBuyBullets>().WeaponSelectId(weapon - 1);
        Assert.Equal(weapon - 1, Enumerable.Range(0, 4).Single(i => buttons.transform.GetChild(i).gameObject.activeSelf));
        var dialog = Build.Fill(Build.Inactive("dialog").AddComponent<ItemPurchaseDialog>());
        dialog.ConfirmPurchase(weapon);
        Assert.Equal((item, "X " + price, true), (dialog.itemText.text, dialog.diamondCountText.text, dialog.proceedButton.gameObject.activeSelf));
        // Index 0 is a placeholder so the weapon number indexes its set count directly.
        int[] sets = { 0, StaticVariables.pistolBulletSet, StaticVariables.shotgunBulletSet, StaticVariables.rifleBulletSet, StaticVariables.machinegunBulletSet };
        p.BuyBullet();
        int[] after = { 0, StaticVariables.pistolBulletSet, StaticVariables.shotgunBulletSet, StaticVariables.rifleBulletSet, StaticVariables.machinegunBulletSet };
        Assert.Equal(sets[weapon] + 1, after[weapon]);
        Assert.Equal(("AMMO ADDED", "x 0"), (p.indicationText.text, p.DiamondText.text));

        // One gem short of the price, set directly without saving, so the saved count stays at the
        // 0 the purchase left.
        StaticVariables.DiamonNo = price - 1;
        dialog.ConfirmPurchase(weapon);
        Assert.Equal(("Not Enough Diamonds", true), (dialog.itemText.text, dialog.buyButton.gameObject.activeSelf));
        p.BuyBullet();
        Assert.Equal(("NOT ENOUGH GEMS", price - 1), (p.indicationText.text, StaticVariables.DiamonNo));
        Assert.Equal(0, SavedGems());
    }

    [Fact]
    public void AnUpgradeRaisesDamageAndPriceUntilFullyUpgraded()
    {
        var p = Player(10);
        p.PistolSelect();
        Assert.Equal("10", p.diamondCountDamage.text);
        p.damageUpgradeFunction();
        // With 10 gems the pistol upgrade at price 10 succeeds: factor 1.5, level "2X", the next
        // price 15 and damage 15.
        Assert.Equal((1.5f, "2X", "15", "WEAPON UPGRADED", 15), (StaticVariables.damageUpgrade[1], p.levelDamage.text, p.diamondCountDamage.text, p.indicationText.text, p.WeaponDamage));
        Assert.Equal(0.33f, p.weaponStripe.rectTransform.localScale.x);
        // Zero gems are left against a price of 15, so this attempt changes nothing.
        p.damageUpgradeFunction();
        Assert.Equal(("NOT ENOUGH GEMS", 1.5f), (p.indicationText.text, StaticVariables.damageUpgrade[1]));
        StaticVariables.DiamonNo = 100;
        // A saved factor of 2.5 is read back by PistolSelect; the upgrade after it reports full,
        // shows "4X" and takes no gems.
        PlayerPrefs.SetFloat("damageUpgrade1", 2.5f);
        p.PistolSelect();
        p.damageUpgradeFunction();
        Assert.Equal(("FULLY UPGRADED", "4X", 100), (p.indicationText.text, p.levelDamage.text, StaticVariables.DiamonNo));
        Assert.True(p.fullupgradeText.activeSelf && !p.upgradeButton.activeSelf);
        Engine.Reset("Graveyard");
        // The new price of 15 was saved and survives a new run.
        Assert.Equal(15, PlayerPrefs.GetInt("diamondCountUpgrade1"));
    }

    [Fact]
    public void EachReviveCosts20MoreAndTooFewGemsOpenTheStore()
    {
        var p = Player(60);
        // Sixty gems: the first revive costs 20 (40 left, next 40), the second 40 (0 left, next
        // 60), and the third fails, opening the store while the player stays dead.
        p.WillyDie();
        p.ResumeLife();
        Assert.Equal((40, 40, false), (StaticVariables.DiamonNo, StaticVariables.reviveGemAmount, StaticVariables.willyDead));
        p.WillyDie();
        p.ResumeLife();
        Assert.Equal((0, 60, "x 0"), (StaticVariables.DiamonNo, StaticVariables.reviveGemAmount, p.DiamondText.text));
        p.WillyDie();
        p.ResumeLife();
        Assert.True(p.gemStorePanal.activeSelf && StaticVariables.willyDead);
        Assert.Equal(0, SavedGems());
    }

    [Fact]
    public void GemsAddedOrChangedElsewhereShowInBothCountsAndTheStorePausesTheGame()
    {
        var p = Player(3);
        // 3 + 5 = 8, shown in both counts.
        p.AddDiamonds(5);
        Assert.Equal(("x 8", "x 8"), (p.DiamondText.text, p.diamondStoreCount.text));
        // Set directly, 12 appears in both counts after one frame but is never saved, so the saved
        // count stays the 8 from AddDiamonds.
        StaticVariables.DiamonNo = 12;
        Build.Frames();
        Assert.Equal(("x 12", "x 12"), (p.DiamondText.text, p.diamondStoreCount.text));
        p.EnableDiamondBuy();
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(8, SavedGems());
    }

    [Theory]
    [InlineData("ln_large_pack", 1000)]
    [InlineData("ln_medium_pack", 500)]
    [InlineData("ln_small_pack", 200)]
    public void APackIsUnpaidUnlessTheStoreApprovesIt(string pack, int gems)
    {
        Player(7);
        var store = new GameObject("store", typeof(InApp)).GetComponent<InApp>();
        Build.Frames();
        // Without an approval the purchase adds nothing and oneTimeClicked, set true by
        // Build.Fresh, stays true.
        store.BuyPack(pack);
        Assert.Equal(7, StaticVariables.DiamonNo);
        Assert.True(InApp.oneTimeClicked);
        // The approval covers one purchase, which adds the pack's gems.
        UnityPurchasing.ApproveNextPurchase();
        store.BuyPack(pack);
        Assert.Equal(7 + gems, StaticVariables.DiamonNo);
        // With oneTimeClicked cleared and a further approved purchase, the saved count must equal
        // 7 plus one pack.
        InApp.oneTimeClicked = false;
        UnityPurchasing.ApproveNextPurchase();
        store.BuyPack(pack);
        Assert.Equal(7 + gems, SavedGems());
    }
}
