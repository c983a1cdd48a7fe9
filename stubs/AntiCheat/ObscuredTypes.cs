// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types (not available here): each keeps its value
// XORed with a random key in memory and converts implicitly both ways, with the operators the game uses.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	static class ObscuredKey
	{
		static readonly Random rng = new Random();
		internal static int Next() { lock (rng) return rng.Next(1, int.MaxValue); }
	}

	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		int key, hidden;
		ObscuredInt(int value) { key = ObscuredKey.Next(); hidden = value ^ key; }
		/// <summary>
		/// Only decoded here; unlike Anti-Cheat Toolkit, no tampering check runs and
		/// ObscuredCheatingDetector is never told.
		/// </summary>
		int Value { get { return hidden ^ key; } }
		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.Value; }
		public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.Value + 1); }
		public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.Value - 1); }
		public bool Equals(ObscuredInt other) { return Value == other.Value; }
		public int CompareTo(ObscuredInt other) { return Value.CompareTo(other.Value); }
		public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
		public string ToString(string format) { return Value.ToString(format); }
	}

	[Serializable]
	public struct ObscuredByte : IEquatable<ObscuredByte>
	{
		byte key, hidden;
		ObscuredByte(byte value) { key = (byte)(ObscuredKey.Next() % 255 + 1); hidden = (byte)(value ^ key); }
		byte Value { get { return (byte)(hidden ^ key); } }
		public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }
		public static implicit operator byte(ObscuredByte value) { return value.Value; }
		public static ObscuredByte operator ++(ObscuredByte v) { return new ObscuredByte((byte)(v.Value + 1)); }
		public static ObscuredByte operator --(ObscuredByte v) { return new ObscuredByte((byte)(v.Value - 1)); }
		public bool Equals(ObscuredByte other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredByte && Equals((ObscuredByte)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		int key, hidden;
		ObscuredFloat(float value) { key = ObscuredKey.Next(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }
		float Value { get { return BitConverter.Int32BitsToSingle(hidden ^ key); } }
		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return value.Value; }
		public bool Equals(ObscuredFloat other) { return Value.Equals(other.Value); }
		public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value.ToString(); }
		public string ToString(string format) { return Value.ToString(format); }
	}

	[Serializable]
	public sealed class ObscuredString
	{
		readonly char key;
		readonly char[] hidden;
		ObscuredString(string value)
		{
			key = (char)(ObscuredKey.Next() % 0xD000 + 1);
			hidden = new char[value.Length];
			for (int i = 0; i < value.Length; i++) hidden[i] = (char)(value[i] ^ key);
		}
		string Value
		{
			get
			{
				char[] plain = new char[hidden.Length];
				for (int i = 0; i < hidden.Length; i++) plain[i] = (char)(hidden[i] ^ key);
				return new string(plain);
			}
		}
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.Value; }
		public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
		public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }
		public override bool Equals(object obj) { return obj is ObscuredString && this == (ObscuredString)obj; }
		public override int GetHashCode() { return Value.GetHashCode(); }
		public override string ToString() { return Value; }
	}
}
