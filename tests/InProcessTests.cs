using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that need no scene, run in this process through the engine stand-in; one sequential
/// collection, the world ended before each test.
/// </summary>
[CollectionDefinition("In-process", DisableParallelization = true)]
public class InProcessCollection { }

[Collection("In-process")]
public class InProcessTests
{
    public InProcessTests()
    {
        Host.Reset();
        GameManager.OnGameStateSwitched = null;
        GameManager.IsGamePlaying = null;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("boxing").FullName);
    }

    static Menu AddMenu(MenuID id)
    {
        Menu menu = new GameObject(id.ToString()).AddComponent<Menu>();
        menu.menuID = id;
        return menu;
    }

    [Fact]
    public void Menus_stack_and_close_back_to_the_one_below()
    {
        Menu main = AddMenu(MenuID.MainMenu), settings = AddMenu(MenuID.SettingsMenu);
        GUIManager gui = new GameObject("GUIManager").AddComponent<GUIManager>();
        Assert.False(main.gameObject.activeSelf || settings.gameObject.activeSelf);

        gui.OpenMenu(MenuID.MainMenu);
        gui.OpenMenu(MenuID.SettingsMenu);
        gui.OpenMenu(MenuID.SettingsMenu);
        gui.OpenMenu(MenuID.HUD);
        Assert.True(main.gameObject.activeSelf && settings.gameObject.activeSelf);

        gui.CloseMenu();
        Assert.False(settings.gameObject.activeSelf);
        Assert.True(main.gameObject.activeSelf);
        gui.CloseMenu();
        Assert.False(main.gameObject.activeSelf);

        gui.OpenMenu(MenuID.MainMenu);
        gui.OpenMenu(MenuID.SettingsMenu);
        gui.CloseAllActiveMenus();
        Assert.False(main.gameObject.activeSelf || settings.gameObject.activeSelf);
        gui.OpenMenu(MenuID.SettingsMenu);
        Assert.True(settings.gameObject.activeSelf);
    }

    [Fact]
    public void Switching_to_the_same_state_enters_again_without_exit()
    {
        StateMachine machine = new GameObject("FSM").AddComponent<StateMachine>();
        string calls = "";
        State a = new State("a") { OnEnter = () => calls += "+a", OnExit = () => calls += "-a", OnUpdate = () => calls += "a" };
        State b = new State("b") { OnEnter = () => calls += "+b", OnExit = () => calls += "-b" };

        machine.SwitchState(a);
        machine.SwitchState(a);
        Host.Step();
        machine.SwitchState(b);
        Assert.Equal("+a+aa-a+b", calls);
    }
}
