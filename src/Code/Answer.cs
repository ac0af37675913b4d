/*
 * Serializable pair of answer text, empty by default, and an integer score.
 */
using UnityEngine;

[System.Serializable]
public class Answer {
	public string text = string.Empty;
	public int score;
}
