/*
 * Finds every Menu in the scene during Awake, initializes each one and registers it by MenuID.
 * Menus are then handled as a stack: OpenMenu pushes a menu and opens it, and CloseMenu closes the
 * top menu and makes the one below it current. CloseAllActiveMenus pops until the stack is empty.
 * Buttons call OnActive_Button to play the click sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GUIManager : Singleton<GUIManager>
{
    List<Menu> menuList;
    Dictionary<MenuID, Menu> menuDict;
    Stack<Menu> menuStack;
    Menu currentMenu;

    public AudioClip sfxButtonClick;

    public override void Awake()
    {
        base.Awake();
        menuList = new List<Menu>();
        menuDict = new Dictionary<MenuID, Menu>();
        menuStack = new Stack<Menu>();

        // FindObjectsOfType skips inactive objects by default, so only menus on active objects are
        // registered.
        Menu[] menus = FindObjectsOfType<Menu>();

        foreach (Menu m in menus)
        {
            m.Initialize();
            AddMenu(m);
        }

    }

    #region MenuManagement
    void AddMenu(Menu _menu)
    {
        // With a duplicate ID, the first menu registered is kept and later ones are logged and
        // skipped. Which one is first depends on the order FindObjectsOfType returns them.
        if (menuDict.ContainsKey(_menu.menuID))
        {
            Debug.Log("<color=red>Menu already present: " + _menu.menuID + "</color>");
            return;
        }
        menuList.Add(_menu);
        menuDict.Add(_menu.menuID, _menu);
    }
    public void OpenMenu(MenuID menuId)
    {


        if (!menuDict.ContainsKey(menuId))
        {
            Debug.Log("<color=red>Unregistered menu: " + menuId + "</color>");
            return;
        }

        // Only the top menu is compared, so a menu lower in the stack can be opened again and
        // pushed a second time.
        if (currentMenu != null)
        {
            if (menuId == currentMenu.menuID)
            {
                Debug.Log("<color=red>Menu already opened: " + menuId + "</color>");
                return;
            }
        }


        Menu menu;
        menuDict.TryGetValue(menuId, out menu);
        if (menu == null)
        {
            Debug.Log("<color=red>Menu not found: " + menuId + "</color>");
            return;
        }

        currentMenu = menu;
        menuStack.Push(currentMenu);
        // The previous menu is not closed; it stays open underneath the new one in the stack.
        currentMenu.Open();
    }

    public void CloseMenu()
    {
        if (currentMenu != null)
        {
            currentMenu.Close();
            menuStack.Pop();
            if (menuStack.Count > 0)
            {
                // The menu below becomes current without being reopened, since it was never
                // closed.
                currentMenu = menuStack.Peek();
            }
            else
            {
                currentMenu = null;
            }
        }
    }
    
    public void CloseAllActiveMenus()
    {
        // The loop ends because currentMenu is non-null whenever the stack has entries: OpenMenu
        // sets and pushes together, and CloseMenu clears currentMenu only when the stack empties.
        while (menuStack.Count != 0)
        {
            CloseMenu();
        }
    }
    #endregion

    #region UIEvents
    public void OnActive_Button()
    {
        SoundManager.PlaySFX(sfxButtonClick);
    }
    #endregion
}
