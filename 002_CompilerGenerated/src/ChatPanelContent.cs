/*
 * Runs one chat window. Text typed in the input field is submitted by Enter, Return or the chat
 * button, appended with a time prefix to the history field, and the history is scrolled to its
 * end. The scrollbar maps its 0 to 1 position onto the history's scroll lines. OnInit must fetch
 * the scrollbar and both text fields before clearHistory and addMessage run, because those methods
 * use them.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

[Serializable]
public class ChatPanelContent : Panel {
    protected TextField m_ChatHistory;
    protected TextField m_Chat;
    protected Scrollbar m_Scroll;
    protected Button m_ChatBtn;

    protected override void OnInit() {
        m_Scroll = getWidgetByName("scroll_h") as Scrollbar;
        m_Scroll.smoothScroll = false;
        m_Scroll.addEventListener(CEvent.CHANGED, new EventDispatcher.EventCallback(onTxtScrollChanged));
        m_Scroll.scrollPos = 0;

        m_ChatHistory = this.movieClip.getChildByName<TextField>("txt_history");
        m_Chat = this.movieClip.getChildByName<TextField>("txt_chat");
        m_ChatBtn = getWidgetByName("btn_chat") as Button;
        m_ChatBtn.addEventListener(MouseEvent.CLICK, (CEvent e) => onChatClick(e as MouseEvent));

        clearHistory();
        addMessage("Chat window '" + name + "' initialised", true);

        m_Chat.text = String.Empty;
        m_Chat.addEventListener(KeyboardEvent.KEY_DOWN, (CEvent evt) => onKeyDown(evt as KeyboardEvent));
    }

    public virtual void clearHistory() {
        m_ChatHistory.text = String.Empty;
    }
        
    /// <summary>
    /// When addTime is false the text is appended as is, so callers must add their own newline.
    /// </summary>
    public virtual void addMessage(string textStr, bool addTime) {
        if (addTime) {
            textStr = ("(00:00:00) " + textStr) + "\n";
        }
        m_ChatHistory.text = (m_ChatHistory.text + textStr);
        m_Scroll.scrollPos = 1;
        m_ChatHistory.scrollV = m_ChatHistory.maxScrollV;
    }

    protected virtual void onKeyDown(KeyboardEvent keyboardEvent) {
        // test to see if user pressed enter or return, then process chat text enrty field.
        if (keyboardEvent.charString == "\n" || keyboardEvent.charString == "\r") {
            processChatText();
        }
    }

    protected virtual void processChatText() {
        // handle console commands in their own way, add more or process this in your own way
        if (m_Chat.text == "clear()") {
            clearHistory();
        }

        // always acts like a chat window for all commands/chat lines
        addMessage(m_Chat.text, true);

        // clear the text field, ready for more input
        m_Chat.text = String.Empty;
    }

    protected virtual void onChatClick(MouseEvent e) {
        processChatText();
    }

    protected virtual void onTxtScrollChanged(CEvent e) {
        Scrollbar scroll = e.currentTarget as Scrollbar;
        m_ChatHistory.scrollV = (int)(m_ChatHistory.maxScrollV * scroll.scrollPos);
    }

}
