/*
 * Keeps a capped energy count that refills by one every EnergyAddInterval minutes, saved in
 * PlayerPrefs with a PrevDatee timestamp marking the start of the current refill period.
 * CheckEnergyAddByTime credits the whole periods that have passed since that timestamp and uses
 * Invoke to schedule AddEnergyByTime for the rest of the period. It runs on Awake, when the app
 * resumes from pause, and after PlayGame spends a point. Reaching MaxEnergy in the setter cancels
 * the timer.
 */
using UnityEngine;
using System;

public class EnergyManager : MonoBehaviour
{
    public delegate void EnergyDelegate(int energy);
    public event EnergyDelegate EnergyChanged;
    /// <summary>
    /// Seconds until the next point, set only when a timer is scheduled and zero when full; nothing
    /// here counts it down.
    /// </summary>
    public static int RemainingTime;
    /// <summary>
    /// Minutes per point; Invoke delays multiply it by 60 to get seconds.
    /// </summary>
    private float EnergyAddInterval = 10f;
    public int MaxEnergy = 5;
    private int _energy;


    int TimeDifInvoke;

    public int Energy
    {
        get
        {
            return _energy;
        }
        set
        {
            _energy = value;
            // Clamps at the cap and stops refilling; the value "nope" marks that no refill period
            // is running.
            if (_energy >= MaxEnergy) // MaxEnergy -> 5
            {
                CancelInvoke();
                RemainingTime = 0;
                PlayerPrefs.SetString("PrevDatee", "nope");
                _energy = MaxEnergy;
            }

            PlayerPrefs.SetInt("UserEnergy", _energy);
            OnEnergyChanged();
        }
    }

    private void Awake()
    {
        Energy = PlayerPrefs.GetInt("UserEnergy", MaxEnergy);
        CheckEnergyAddByTime();
    }

    void CheckEnergyAddByTime()
    {
        if (Energy >= MaxEnergy)
        {
            PlayerPrefs.DeleteKey("PrevDatee");
            return;
        }
        String lastTime = PlayerPrefs.GetString("PrevDatee", "nope");
        // No period is running, as after being full, so one starts now.
        if (lastTime == "nope")
        {
            PlayerPrefs.SetString("PrevDatee", DateTime.Now.ToString());
        }


        String prevDateTimeString = PlayerPrefs.GetString("PrevDatee", DateTime.Now.ToString());
        DateTime prevDateTime = DateTime.Parse(prevDateTimeString);
        double timeDiff = (DateTime.Now - prevDateTime).TotalMinutes;
        // Example with an interval of 10 and a timestamp 25 minutes old: addDiff is 2, two points
        // are added, lastTimeDiff is 5, the timestamp moves to 5 minutes ago, and the next point
        // is scheduled in (10 - 5) * 60 = 300 seconds.
        double addDiff = Math.Floor(timeDiff / EnergyAddInterval);
        Energy += Convert.ToInt32(addDiff);
        double lastTimeDiff = timeDiff - (addDiff * EnergyAddInterval);
        if (addDiff > 0 && Energy < MaxEnergy)
        {
            Debug.Log("last " + lastTimeDiff);
            DateTime newPrevTime = DateTime.Now.AddMinutes(lastTimeDiff * -1);
            PlayerPrefs.SetString("PrevDatee", newPrevTime.ToString());
            Debug.Log("new last " + ((DateTime.Now - newPrevTime).TotalMinutes));
        }

        
        if (Energy < MaxEnergy)
        {
            // Drops any pending timer so that only one AddEnergyByTime is ever scheduled.
            CancelInvoke();
            float timeLeft = Convert.ToSingle((EnergyAddInterval - lastTimeDiff) * 60);
            RemainingTime = Convert.ToInt32(timeLeft);
            Invoke("AddEnergyByTime", timeLeft);
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            CheckEnergyAddByTime();
        }
        Debug.Log(pause);
    }

    private void AddEnergyByTime()
    {
        Energy++;
        Debug.Log("added on: " + DateTime.Now.ToString());
        // A new full period starts now, so the next point follows a whole interval later.
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.ToString());
        if (Energy < MaxEnergy)
        {
            RemainingTime = Convert.ToInt32(60 * EnergyAddInterval);
            Invoke("AddEnergyByTime", 60f * EnergyAddInterval);
        }
        else
        {
            PlayerPrefs.DeleteKey("PrevDatee");
        }
    }

    private void OnEnergyChanged()
    {
        if (EnergyChanged != null)
        {
            EnergyChanged(_energy);
        }
    }

    public void PlayGame()
    {
        // If energy was full, PrevDatee is "nope" or deleted, so the check below starts a new
        // period from now.
        Energy--;
        CheckEnergyAddByTime();
    }
}
