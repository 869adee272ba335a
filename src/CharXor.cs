/// <summary>
/// XORs every character with one key, so a second pass restores the input.
/// </summary>
internal sealed class CharXor {
	public static string XorChars(string s, int key) {
		int index = s.Length;
		char[] chars = s.ToCharArray();
		while (--index >= 0) {
			// The char cast drops any key bits above the low sixteen.
			chars[index] = (char)(chars[index] ^ key);
		}
		return new string(chars);
	}
}
