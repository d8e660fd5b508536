// Stand-in for the engine's vector, rectangle and matrix types.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		/// <summary>
		/// Prints each component unformatted, while Unity rounds them to a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Matrix4x4 {
		private float[,] m;

		/// <summary>
		/// A default Matrix4x4 has no array here, so reading it throws, unlike Unity, where it
		/// reads as zero.
		/// </summary>
		public float this[int row, int column] { get { return m[row, column]; } }

		// Translation * rotation * scale: the rotation's columns scaled, the position in the last column.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			float[,] r = {
				{ 1 - 2 * (q.y * q.y + q.z * q.z), 2 * (q.x * q.y - q.z * q.w), 2 * (q.x * q.z + q.y * q.w) },
				{ 2 * (q.x * q.y + q.z * q.w), 1 - 2 * (q.x * q.x + q.z * q.z), 2 * (q.y * q.z - q.x * q.w) },
				{ 2 * (q.x * q.z - q.y * q.w), 2 * (q.y * q.z + q.x * q.w), 1 - 2 * (q.x * q.x + q.y * q.y) }
			};
			float[] scale = { s.x, s.y, s.z }, position = { pos.x, pos.y, pos.z };
			Matrix4x4 result = new Matrix4x4 { m = new float[4, 4] };
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) {
					result.m[i, j] = r[i, j] * scale[j];
				}
				result.m[i, 3] = position[i];
			}
			result.m[3, 3] = 1;
			return result;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(System.Math.PI / 180);

		public static float Sin(float f) {
			return (float)System.Math.Sin(f);
		}
	}
}
