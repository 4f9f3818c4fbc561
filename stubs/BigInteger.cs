// Stand-in for ScottGarland.BigInteger, handing on to System.Numerics.BigInteger.
namespace ScottGarland {
	public struct BigInteger {
		readonly System.Numerics.BigInteger value;

		public BigInteger(string digits) {
			value = System.Numerics.BigInteger.Parse(digits);
		}

		BigInteger(System.Numerics.BigInteger value) {
			this.value = value;
		}

		public static explicit operator BigInteger(int i) {
			return new BigInteger(i);
		}

		public static BigInteger operator +(BigInteger a, BigInteger b) {
			return new BigInteger(a.value + b.value);
		}

		public static BigInteger operator -(BigInteger a, BigInteger b) {
			return new BigInteger(a.value - b.value);
		}

		public static BigInteger operator *(BigInteger a, BigInteger b) {
			return new BigInteger(a.value * b.value);
		}

		public static BigInteger operator /(BigInteger a, BigInteger b) {
			return new BigInteger(a.value / b.value);
		}

		public static bool operator <(BigInteger a, BigInteger b) {
			return a.value < b.value;
		}

		public static bool operator >(BigInteger a, BigInteger b) {
			return a.value > b.value;
		}

		public static bool operator <=(BigInteger a, BigInteger b) {
			return a.value <= b.value;
		}

		public static bool operator >=(BigInteger a, BigInteger b) {
			return a.value >= b.value;
		}

		public static bool operator ==(BigInteger a, BigInteger b) {
			return a.value == b.value;
		}

		public static bool operator !=(BigInteger a, BigInteger b) {
			return a.value != b.value;
		}

		public override bool Equals(object obj) {
			return obj is BigInteger && ((BigInteger)obj).value == value;
		}

		public override int GetHashCode() {
			return value.GetHashCode();
		}

		public override string ToString() {
			return value.ToString();
		}
	}
}
