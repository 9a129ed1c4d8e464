using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanleRex
{
    /// <summary>
    /// Gives the next day's prize at most once a calendar day, the rewards in turn, and tells
    /// onClaimPrize which day was claimed.
    /// </summary>
    public class DailyRewards : MonoBehaviour
    {
        public static DailyRewards instance;

        public List<Reward> rewards;
        public Action<int> onClaimPrize;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Days are counted from 1.
        /// </summary>
        public Reward GetReward(int day)
        {
            return rewards[day - 1];
        }

        public void ClaimPrize()
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            if (PlayerPrefs.GetString("DailyRewardsLastClaim").Equals(today))
            {
                return;
            }

            int day = PlayerPrefs.GetInt("DailyRewardsLastDay") % rewards.Count + 1;
            PlayerPrefs.SetString("DailyRewardsLastClaim", today);
            PlayerPrefs.SetInt("DailyRewardsLastDay", day);
            PlayerPrefs.Save();

            if (onClaimPrize != null)
            {
                onClaimPrize(day);
            }
        }
    }
}
