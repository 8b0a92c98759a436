using UnityEngine;

public enum StickerEnum
{
	/// <summary>
	/// Sticker01 has value 0, so each value is one less than its number.
	/// </summary>
	Sticker01,
	Sticker02,
	Sticker03,
	Sticker04,
	Sticker05,
	Sticker06,
	Sticker07,
	Sticker08,
	Sticker09,
	Sticker10,
	Sticker11,
	Sticker12,
	Sticker13,
	Sticker14,
	Sticker15,
	Sticker16,
	Sticker17,
	Sticker18,
	Sticker19,
	Sticker20,
	Sticker21,
	Sticker22,
	Sticker23,
	Sticker24,
	Sticker25,
	Sticker26,
	Sticker27,
	Sticker28,
	Sticker29,
	Sticker30,
	Sticker31,
	Sticker32,
	Sticker33,
	Sticker34,
	Sticker35,
	Sticker36,
	/// <summary>
	/// Max is 36, the number of stickers.
	/// </summary>
	Max,
	None,
}
