using UnityEngine;

/// <summary>
/// Builds colours from hue, saturation and brightness. All three run from 0 to 1; the hue wraps
/// (1.1 is 0.1, -0.1 is 0.9) and saturation and brightness are clamped, so callers may pass
/// values slightly out of range. The alpha is always 1.
/// </summary>
public static class HSBColor {
	/// <summary>
	/// How far a brightened colour is mixed towards white, as a fraction of its brightness. Dark
	/// colours are lifted little and black stays black.
	/// </summary>
	private const float BRIGHTEN_AMOUNT = 0.1f;

	public static Color ConvertToColor(float h, float s, float b) {
		h = h % 1f;
		if(h < 0f) {
			h += 1f;
		}
		// A tiny negative hue wraps to exactly 1 in float arithmetic, which is 0 again.
		if(h >= 1f) {
			h = 0f;
		}
		s = Mathf.Clamp01(s);
		b = Mathf.Clamp01(b);

		// The hue circle is split into six sectors, one per pair of primaries.
		float h6 = h * 6f;
		int sector = (int)h6;
		float f = h6 - sector;
		float p = b * (1f - s);
		float q = b * (1f - s * f);
		float t = b * (1f - s * (1f - f));

		switch(sector) {
			case 0: return new Color(b, t, p);
			case 1: return new Color(q, b, p);
			case 2: return new Color(p, b, t);
			case 3: return new Color(p, q, b);
			case 4: return new Color(t, p, b);
			default: return new Color(b, p, q);
		}
	}

	/// <summary>
	/// As ConvertToColor; when brighten is set the colour is also mixed towards white by
	/// BRIGHTEN_AMOUNT times its brightness. With brighten off (the greyscale hyper palette) the
	/// colour is exactly ConvertToColor's.
	/// </summary>
	public static Color ConvertToColorBrighten(float h, float s, float b, bool brighten) {
		Color c = ConvertToColor(h, s, b);
		if(brighten) {
			c = Color.Lerp(c, Color.white, BRIGHTEN_AMOUNT * Mathf.Clamp01(b));
		}
		return c;
	}
}
