/*
 * Holds a 2x3 affine matrix that normalizes a point to its rect and rotates it about the rect's
 * center, giving coordinates around 0..1.
 */
using UnityEngine;

namespace Coffee.UIExtensions
{
	public struct Matrix2x3
	{
		public float m00, m01, m02;
		public float m10, m11, m12;

		public Matrix2x3(Rect rect, float cos, float sin)
		{
			// Example: rect (0,0,100,50) with cos 1 and sin 0 maps (50,25) to (0.5,0.5).
			var rx = -rect.xMin / rect.width - 0.5f;
			var ry = -rect.yMin / rect.height - 0.5f;
			m00 = cos / rect.width;
			m01 = -sin / rect.height;
			m02 = rx * cos - ry * sin + 0.5f;
			m10 = sin / rect.width;
			m11 = cos / rect.height;
			m12 = rx * sin + ry * cos + 0.5f;
		}

		public static Vector2 operator *(Matrix2x3 m, Vector2 v)
		{
			return new Vector2(
				m.m00 * v.x + m.m01 * v.y + m.m02,
				m.m10 * v.x + m.m11 * v.y + m.m12
			);
		}
	}
}
