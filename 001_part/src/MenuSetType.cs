/*
 * Names every menu set, from the main menu to the end-result screens; members number from zero in
 * declaration order, so the default is MainMenu and None is ten.
 */
using UnityEngine;

public enum MenuSetType
{
    MainMenu,
    HighscoreMenu,
    StoryOrFreeMenu,
    LevelMenu,
    QuestMenu,
    IngameMenuPause,
    IngameMenuEndResult,
    InfoBox,
    Options,
    HUD,
    None,
    LevelMenuEndless,
    InfoBoxEndless,
    InfoHelpMenu,
    LoadingScreen,
    PokalScreen,
    HighScoreMenuIngame,
    ModalBoxEnterName,
    OptionsReallyDeleteSave,
    IngameMenuPauseEndless,
    CreditsMenu,
    FinalPokalScreen,
    FinalScreen,
    ModalBoxSuccess,
    IngameFinalEndResultScreen,
    IngameMenuEndResultLocked
}
