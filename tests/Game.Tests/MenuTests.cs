/*
 * Loads MainMenu and checks that Escape sets the engine's quit flag and Return replaces the menu
 * with the game.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    public MenuTests() : base("MainMenu") { }

    [Fact]
    public void NewGameLoadsGameSceneAndQuitQuits()
    {
        Run(1, KeyCode.Escape);
        Assert.True(Engine.quit);
        Run(1, KeyCode.Return);
        Assert.Null(GameObject.Find("Canvas"));
        Assert.NotNull(GameObject.Find("Player"));
    }
}
