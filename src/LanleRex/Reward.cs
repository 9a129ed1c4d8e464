/*
 * Serializable data for one reward: its unit, its amount and its sprite.
 */
using UnityEngine;

namespace LanleRex
{
    [System.Serializable]
    public class Reward
    {
        public string unit;
        public int reward;
        public Sprite sprite;
    }
}
