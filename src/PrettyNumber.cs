/// <summary>
/// Shortens digit strings: 1234567 becomes 1.23M, and past T, 1.23e15.
/// </summary>
public class PrettyNumber {

	static readonly string[] SUFFIXES = {"", "K", "M", "B", "T"};

	public static string Prettify(string digits) {
		int groups = (digits.Length - 1) / 3;
		if (groups == 0) {
			return digits;
		} else if (groups >= SUFFIXES.Length) {
			return digits [0] + "." + digits.Substring (1, 2) + "e" + (digits.Length - 1);
		}
		int lead = digits.Length - groups * 3;
		return digits.Substring (0, lead) + "." + digits.Substring (lead, 2) + SUFFIXES [groups];
	}
}
