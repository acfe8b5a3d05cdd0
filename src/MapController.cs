/*
 * Stretches the optional Soon label across the canvas and passes mission group choices on to
 * LevelsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapController : MonoBehaviour {

    LevelsManager LevelsMngr;
    Canvas MainCanvas;
    public Text Soon;
	// Use this for initialization
	void Start ()
	{
	    LevelsMngr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
        MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<Canvas>();
	    if (Soon != null)
	    {
            // Pixel width divided by scaleFactor gives the width in canvas units. Example: 1080
            // pixels at scale 1.5 gives 720, so the label becomes 720 by 100 and is moved to x
            // 360.
            var width = MainCanvas.pixelRect.width / MainCanvas.scaleFactor;
	        Soon.rectTransform.sizeDelta = new Vector2(width, 100);
	        Soon.rectTransform.localPosition = new Vector3(width * 0.5f, Soon.rectTransform.localPosition.y, Soon.rectTransform.localPosition.z);
	    }	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Passes the id on unchanged. LevelsMngr is only set in Start, so this needs Start to have
    /// run.
    /// </summary>
    public void ChangeMissionGroup(int id)
    {
        LevelsMngr.ChangeMissionGroup(id);
    }
}
