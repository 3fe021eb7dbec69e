/*
 * Shows one field of one highscore entry on a TextMesh. The entry is chosen by the 1-based index
 * and the field by infoToShow.
 */
using UnityEngine;

public class Info3DTextHighscore : BaseGUIReaderObject
{
    public InfoTextHighscoreType infoToShow;

    /// <summary>
    /// 1-based place number. It is reduced by one before the highscore lookup.
    /// </summary>
    public int index;

    public Info3DTextHighscore() : base()
    {

    }

    public override void RenewContent()
    {
        if (GetComponent<TextMesh>())
        {

            string tShowInfo = string.Empty;


            if (infoToShow == InfoTextHighscoreType.Highscore)
            {
                tShowInfo = baseHelper.GetHighscoreDataForPlace(index - 1).Score.ToString();
            }
            else if (infoToShow == InfoTextHighscoreType.Index)
            {
                // The place number is shown followed by a dot, for example "1.".
                tShowInfo = baseHelper.GetHighscoreDataForPlace(index - 1).Place + ".";
            }
            else if (infoToShow == InfoTextHighscoreType.Level)
            {
                tShowInfo = baseHelper.GetHighscoreDataForPlace(index - 1).Level.ToString();
            }
            else if (infoToShow == InfoTextHighscoreType.Name)
            {
                tShowInfo = baseHelper.GetHighscoreDataForPlace(index - 1).Name;
            }

            // A type that matches no branch leaves the text empty.
            GetComponent<TextMesh>().text = tShowInfo;

        }


    }
}
