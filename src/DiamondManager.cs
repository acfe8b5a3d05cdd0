/*
 * Keeps the diamond count, saved to PlayerPrefs under UserDiamond and announced through
 * DiamondChanged on every assignment to Diamond.
 */
using UnityEngine;

public class DiamondManager : MonoBehaviour
{
    public delegate void DiamondDelegate(int diamond);
    public event DiamondDelegate DiamondChanged;

    private int _diamond;
    public int Diamond
    {
        get
        {
            return _diamond;
        }
        set
        {
            _diamond = value;
            PlayerPrefs.SetInt("UserDiamond", _diamond);
            OnDiamondChanged();
        }
    }
    private void Awake()
    {
        // Loads 10 when nothing is saved, and sets the field directly, so loading neither saves
        // nor raises DiamondChanged.
        _diamond = PlayerPrefs.GetInt("UserDiamond", 10);
    }


    private void OnDiamondChanged()
    {
        if (DiamondChanged != null)
        {
            DiamondChanged(_diamond);
        }
    }
}
