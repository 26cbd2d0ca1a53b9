// Stand-in for the anti-cheat kit's ObscuredInt: an int kept in memory XORed with its own key.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Here the value is only XORed with a random key, while ACTk's ObscuredInt also keeps a fake
    /// copy so its cheating detector can report tampering.
    /// </summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        static readonly System.Random keys = new System.Random();

        [SerializeField] private int currentCryptoKey;
        [SerializeField] private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = keys.Next(1, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        private int Value
        {
            get { return hiddenValue ^ currentCryptoKey; }
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.Value;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            input.hiddenValue = (input.Value + 1) ^ input.currentCryptoKey;
            return input;
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            input.hiddenValue = (input.Value - 1) ^ input.currentCryptoKey;
            return input;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && Equals(other);
        }

        public bool Equals(ObscuredInt other)
        {
            return Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
