using UnityEngine;

/*
 * LocalizedAsset
 * Localizes its target: a TextMesh gets the text of stringID in the current language, which is
 * then handed to the object's BaseGUIObject. A renderer target (a picture) has the same art in
 * every language, so nothing changes for it.
 */
public class LocalizedAsset : MonoBehaviour
{
	public Object localizeTarget;
	public string stringID = string.Empty;

	void Start()
	{
		LocalizeAsset();
	}

	public void LocalizeAsset()
	{
		TextMesh textMesh = localizeTarget as TextMesh;
		if (textMesh == null)
			return;

		textMesh.text = Language.Get(stringID);
		BaseGUIObject guiObject = GetComponent<BaseGUIObject>();
		if (guiObject != null)
			guiObject.RefreshAfterLocalizeMe(textMesh.text);
	}
}
