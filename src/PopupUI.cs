/*
 * ButtonStat describes one popup button: its label, an optional action, whether a click closes the
 * popup, and whether it uses the green sprite. Every PopupUI.CreateUI call instantiates a new
 * popup and records it as instance, falling back to a single CLOSE button. ShowUI clones buttonRef
 * once per entry and names each clone by its array index. OnButtonPressed parses that index back,
 * runs the action, then closes the popup if destroyOnClick is set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class ButtonStat
{
    public string name;
    public bool destroyOnClick;
    public Action action;
    public bool setGreenImg;

    public ButtonStat(string name, Action action, bool destroyOnClick, bool greenImg)
    {
        this.name = name;
        this.action = action;
        this.destroyOnClick = destroyOnClick;
        this.setGreenImg = greenImg;
    }

    /// <summary>
    /// setGreenImg keeps its default of false here.
    /// </summary>
    public ButtonStat(string name, Action action, bool destroyOnClick)
    {
        this.name = name;
        this.action = action;
        this.destroyOnClick = destroyOnClick;
    }

    /// <summary>
    /// Closes the popup on click by default.
    /// </summary>
    public ButtonStat(string name, Action action)
    {
        this.name = name;
        this.action = action;
        this.destroyOnClick = true;
    }

    /// <summary>
    /// Label only: pressing it just closes the popup.
    /// </summary>
    public ButtonStat(string name)
    {
        this.name = name;
        this.action = null;
        this.destroyOnClick = true;
    }
}

public class PopupUI : MonoBehaviour
{

    public static PopupUI instance;
    ButtonStat[] buttons;
    public Text message;
    public GameObject buttonRef;

    public Sprite greenSprite;

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        // Only cleared when this popup is still the recorded one, since a newer popup may already
        // have replaced instance.
        if (instance == this)
            instance = null;
    }

    public static PopupUI CreateUI(string message, ButtonStat[] buttons = null, bool onTop = false)
    {

        // No reuse check: a second call stacks a second popup.
        GameObject go = UIObjectInstantiator.CreateObjectUI("Prefabs/UI/Popup", onTop);
        instance = go.GetComponent<PopupUI>();
        if (buttons == null)
        {
            buttons = new ButtonStat[]
            {
            new ButtonStat("CLOSE")
            };
        }
        if (onTop)
        {
            // The last sibling draws above the other UI under the same parent.
            instance.transform.SetAsLastSibling();
        }
        instance.ShowUI(message, buttons);
        return instance;
    }

    public void ShowUI(string message, ButtonStat[] buttons)
    {
        this.buttons = buttons;
        this.message.text = message;

        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject button = Instantiate(buttonRef);
            // The template stays in place, and clones sit beside it under the same parent.
            button.transform.SetParent(buttonRef.transform.parent, false);
            button.SetActive(true);

            // The clone grows in from zero scale.
            DUIAnimation.ScaleFromTo(button, 1, Vector3.zero, Vector3.one, Easing.Bounce.easeOut, UITweener.Style.Once, 0.1f);
            button.transform.localScale = Vector3.zero;
            // The index name is what OnButtonPressed reads to find this entry.
            button.name = string.Empty + i;
            button.GetComponentInChildren<Text>().text = buttons[i].name;
            if (buttons[i].setGreenImg == true)
            {
                button.GetComponent<Image>().sprite = greenSprite;
            }
        }
    }

    public void OnButtonPressed(GameObject sender)
    {
        AudioController.ButtonSound();
        int id = int.Parse(sender.name);
        // The action runs before removal, so it can open another popup or screen.
        if (buttons[id].action != null)
        {
            buttons[id].action();
        }

        if (buttons[id].destroyOnClick)
        {
            Remove();
        }
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
}
