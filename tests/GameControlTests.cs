/*
 * Builds a bare GameControl and checks its inventory text, lantern check, saved flag string and
 * cheat count for fixed flag settings.
 */
using UnityEngine;
using Xunit;

public class GameControlTests {

    /// <summary>
    /// AddComponent sends Awake at once, so each test works on its own fresh instance.
    /// </summary>
    static GameControl Control() => (GameControl)new GameObject("GameControl").AddComponent(typeof(GameControl));

    /// <summary>
    /// Each items digit sets one flag, in the order EmptyLantern, Wick, Fuel, Flint, Key; for
    /// example, 10101 lists three items and names Wick and Flint as still missing.
    /// </summary>
    [Theory]
    [InlineData("00000", false, "Inventory: Empty")]
    [InlineData("00001", false, "Inventory:  Key")]
    [InlineData("10101", false, "Inventory: EmptyLantern, Fuel, Key\n\nFor a functioning lantern I still need: \nWick, Flint")]
    [InlineData("01010", false, "Inventory: Wick, Flint\n\nFor a functioning lantern I still need: \nEmptyLantern, Fuel")]
    [InlineData("11110", true, "Inventory: EmptyLantern, Wick, Fuel, Flint\n\nI have everything for a functioning lantern")]
    public void InventoryListsTheItemsAndWhatTheLanternStillNeeds(string items, bool lantern, string inventory) {
        GameControl control = Control();
        control.EmptyLantern = items[0] == '1';
        control.Wick = items[1] == '1';
        control.Fuel = items[2] == '1';
        control.Flint = items[3] == '1';
        control.Key = items[4] == '1';
        Assert.Equal(inventory, control.Inventory());
        Assert.Equal(lantern, control.Lantern());
    }

    [Fact]
    public void DataStringAndCheatsCountTheFlags() {
        GameControl control = Control();
        // A fresh instance has one set digit and no cheats; setting five flags, two of them
        // cheats, and clearing NewGame gives five set digits and a cheat count of 2.
        Assert.Equal("0000001000000", control.GetDataString());
        Assert.Equal(0, control.Cheat());
        control.Wick = control.Key = control.PassCodeOneCorrect = control.PassCodeOneCheat = control.PassCodeThreeCheat = true;
        control.NewGame = false;
        Assert.Equal("0100100110001", control.GetDataString());
        Assert.Equal(2, control.Cheat());
    }
}
