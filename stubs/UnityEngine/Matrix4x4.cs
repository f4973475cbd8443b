// Stand-in for the Unity engine (UnityEngine): a 4x4 matrix that keeps the values set on it (new Matrix4x4() is all zeros).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		private System.Numerics.Matrix4x4 m;

		public Vector4 GetColumn(int index) { return new Vector4(m[0, index], m[1, index], m[2, index], m[3, index]); }

		public void SetColumn(int index, Vector4 column)
		{
			m[0, index] = column.x;
			m[1, index] = column.y;
			m[2, index] = column.z;
			m[3, index] = column.w;
		}
	}
}
