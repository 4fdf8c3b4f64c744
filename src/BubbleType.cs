/*
 * Kinds of grid cell; every value from Blue up counts as a plain colour that GameGrid chains.
 */
using UnityEngine;

public enum BubbleType {
	None = 0, Helper = 1, Big01 = 2, TriangleDown = 3, TriangleUp = 4, Line4 = 5, RandomColor = 6, One = 7, Void = 8, Brick = 9,
	AllColors = 10, AtomBomb = 11, Bomb = 12, LineBomb = 13, EatColors = 14,
	Blue = 15, Green = 16, Magenta = 17, Orange = 18, Pink = 19, Purple = 20, Red = 21, Yellow = 22
}
