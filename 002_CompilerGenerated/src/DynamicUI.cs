/*
 * Builds a menu on the overlay camera's stage, with one button per entry in the info dictionary,
 * stacked in a column to the left of a centred info panel. Each button's name holds its dictionary
 * key, so the click handler can look up the description and write it into the panel's txt field.
 * The enter and leave handlers switch the button between frames 1 and 2. Everything is created in
 * Start, so the handlers depend on info and info_panel being set there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using pumpkin.display;
using pumpkin.ui;
using pumpkin.events;
using pumpkin.text;

[Serializable]
public class DynamicUI : MonoBehaviour
{
    public Stage stage;
    public MovieClip info_panel;
    /// <summary>
    /// Maps button labels to descriptions. The keys are also used as button names, so onButtonClick
    /// relies on the two matching exactly.
    /// </summary>
    public Dictionary<string, string> info;

    public virtual void Awake()
    {

    }

    public virtual void Start()
    {
        info = new Dictionary<string, string>();
        info["MovieClips"] = "Create animations using the Flash® timeline and play/manipulate them directly in Unity";
        info["Display Lists"] = "Rich display list api for accessing display objects from UnityScript or C Sharp";
        info["2D Stage"] = "Ideal for Game UI, HUD's and even full featured 2D Games";
        info["Fonts"] = "Convert fonts with outer glows and gradients to bitmap fonts, comes with a full featured TextField API";
        info["3D MovieClips"] = "Great for character health bar overlays to augmented reality style user interfaces";

        // grab groot reference to the stage, where our display objects our held
        if(MovieClipOverlayCameraBehaviour.instance == null)
        {
            // Without the camera behaviour there is no stage, so no buttons or panel are built and
            // stage and info_panel stay null.
            Debug.LogError("Failed to get MovieClipOverlayCameraBehaviour, ensure its attached to the MainCamera");
        }
        else
        {
            stage = MovieClipOverlayCameraBehaviour.instance.stage;

            // create and center a MovieClip on our stage, note, registration point of the MovieClip is the centre
            info_panel = new MovieClip("uniSWF/Examples/Tutorial 06 - Dynamic UI/swf/tut06_ui_assets.swf:panel_info");
            info_panel.gotoAndStop(1);
            ScreenUtils.center(stage, info_panel);

            // move our info panel to the right a little
            info_panel.x += 100;

            // now loop through our info dictionary and create a button for each item
            int i = 0;
            int yOffset = 15;

            // Buttons follow the dictionary's enumeration order, and Dictionary does not promise
            // insertion order.
            System.Collections.Generic.Dictionary<String, String>.Enumerator item = info.GetEnumerator();
            while(item.MoveNext())
            {
                // make a button we defined with our .fla file when making "muswf_ui.fla"
                MovieClip btn = new MovieClip("uniSWF/Examples/Tutorial 06 - Dynamic UI/swf/tut06_ui_assets.swf:btn_generic");

                // it has 2 frames in the timeline (1, btn up, 2, btn down)
                btn.gotoAndStop(1);

                // move the buttons to the left of the info_panel
                btn.x = info_panel.x - 200;
                // Stacks buttons downward from the panel's y. For a button 40 high, the rows sit
                // at offsets 0, 55, 110 and so on.
                btn.y = info_panel.y + (i * (btn.height + yOffset));

                // set the button to hold the item key from dictionary, this is used when displaying the info
                btn.name = item.Current.Key.ToString();

                // find the TextField (txt) instance on the MovieClip
                TextField txt = btn.getChildByName<TextField>("txt");
                txt.text = btn.name;

                // add our event listeners
                btn.addEventListener(MouseEvent.CLICK, (CEvent e) => onButtonClick(e as MouseEvent));
                // These frames are the only visual state the button keeps: 2 while hovered and 1
                // otherwise.
                btn.addEventListener(MouseEvent.MOUSE_ENTER, (CEvent e) => onButtonEnter(e as MouseEvent));
                btn.addEventListener(MouseEvent.MOUSE_LEAVE, (CEvent e) => onButtonLeave(e as MouseEvent));

                // add our animation to the stage
                stage.addChild(btn);

                // we make a count so we can place the buttons all over our stage + a little offset
                i ++;
            }

            // add our info panel last so its on the top of the display list
            stage.addChild(info_panel);
        }
    }

    /// <summary>
    /// Writes str into the txt field of info_panel, so it needs Start to have created the panel.
    /// </summary>
    public virtual void displayInfo(String str)
    {
        TextField txt = info_panel.getChildByName<TextField>("txt");
        txt.text = str;
    }

    public virtual void onButtonClick(MouseEvent e)
    {
        // get the button the caused the event using the currentTarget (instance of our MovieClip)
        MovieClip btn = e.currentTarget as MovieClip;

        // The indexer throws if the name is not a key, so a renamed button must still match its
        // dictionary key.
        displayInfo(info[btn.name]);
    }

    public virtual void onButtonEnter(MouseEvent e)
    {
        // get the button the caused the event using the currentTarget (instance of our MovieClip)
        MovieClip btn = e.currentTarget as MovieClip;
        btn.gotoAndStop(2);
    }

    public virtual void onButtonLeave(MouseEvent e)
    {
        // get the button the caused the event using the currentTarget (instance of our MovieClip)
        MovieClip btn = e.currentTarget as MovieClip;
        btn.gotoAndStop(1);
    }
}
