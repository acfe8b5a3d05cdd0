/*
 * Keeps the coin count, saved to PlayerPrefs under UserCoin and announced through CoinChanged on
 * every assignment to Coin.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public delegate void CoinDelegate(int coin);
    public event CoinDelegate CoinChanged;

    private int _coin;
    public int Coin
    {
        get
        {
            return _coin;
        }
        set
        {
            _coin = value;
            PlayerPrefs.SetInt("UserCoin", _coin);
            OnCoinChanged();
        }
    }
    private void Awake()
    {
        // Loads 1000 when nothing is saved, and writes the field directly, so loading neither
        // saves nor raises CoinChanged.
        _coin = PlayerPrefs.GetInt("UserCoin", 1000);
    }


    private void OnCoinChanged()
    {
        if (CoinChanged != null)
        {
            CoinChanged(_coin);
        }
    }
}
