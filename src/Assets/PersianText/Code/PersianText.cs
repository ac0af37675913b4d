using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Shows Persian text on the object's TextMesh, which neither joins nor reverses letters:
/// each letter in its joined form, the whole right to left, runs of digits and Latin left to right.
/// </summary>
public class PersianText : MonoBehaviour {

	// The letters in the order of the presentation forms from U+FE80, with their joining:
	// U joins neither side (one form), R only the letter before it (isolated, final),
	// D both sides (isolated, final, initial, medial).
	const string Letters = "ءآأؤإئابةتثجحخدذرزسشصضطظعغفقكلمنهوىي";
	const string Joining = "URRRRDRDRDDDDDRRRRDDDDDDDDDDDDDDDRRD";
	const string Alefs = "اآأإ";
	static readonly int[] LamAlefs = {0xFEFB, 0xFEF5, 0xFEF7, 0xFEF9};
	static readonly Dictionary<char, int> forms = new Dictionary<char, int>();
	static readonly Dictionary<char, char> joining = new Dictionary<char, char>();

	static PersianText() {
		int form = 0xFE80;
		for(int i = 0; i < Letters.Length; i++) {
			Add(Letters[i], form, Joining[i]);
			form += Joining[i] == 'U' ? 1 : Joining[i] == 'R' ? 2 : 4;
		}
		Add('پ', 0xFB56, 'D');
		Add('چ', 0xFB7A, 'D');
		Add('ژ', 0xFB8A, 'R');
		Add('ک', 0xFB8E, 'D');
		Add('گ', 0xFB92, 'D');
		Add('ی', 0xFBFC, 'D');
	}

	static void Add(char letter, int form, char join) {
		forms[letter] = form;
		joining[letter] = join;
	}

	public void SetText(string text) {
		GetComponent<TextMesh>().text = Fix(text);
	}

	static string Fix(string text) {
		if(!text.Any(c => c >= 0x600 && c <= 0x6FF))
			return text;
		return Reverse(Shape(text));
	}

	static char Join(string s, int i) {
		return i >= 0 && i < s.Length && joining.ContainsKey(s[i]) ? joining[s[i]] : 'U';
	}

	static string Shape(string s) {
		StringBuilder shaped = new StringBuilder();
		for(int i = 0; i < s.Length; i++) {
			char c = s[i];
			if(!forms.ContainsKey(c)) {
				shaped.Append(c);
				continue;
			}
			bool before = Join(s, i - 1) == 'D';
			int alef = c == 'ل' && i + 1 < s.Length ? Alefs.IndexOf(s[i + 1]) : -1;
			if(alef >= 0) {
				shaped.Append((char)(LamAlefs[alef] + (before ? 1 : 0)));
				i++;
				continue;
			}
			bool after = Join(s, i) == 'D' && Join(s, i + 1) != 'U';
			shaped.Append((char)(forms[c] + (before && after ? 3 : after ? 2 : before ? 1 : 0)));
		}
		return shaped.ToString();
	}

	static bool IsLeftToRight(char c) {
		return char.IsDigit(c) || (char.IsLetter(c) && c < 0x590);
	}

	static string Reverse(string s) {
		StringBuilder visual = new StringBuilder();
		int i = s.Length - 1;
		while(i >= 0) {
			if(!IsLeftToRight(s[i])) {
				visual.Append(s[i--]);
				continue;
			}
			int end = i;
			while(i > 0 && (IsLeftToRight(s[i - 1]) || (i > 1 && IsLeftToRight(s[i - 2]) && !char.IsLetter(s[i - 1]))))
				i--;
			visual.Append(s, i, end - i + 1);
			i--;
		}
		return visual.ToString();
	}
}
