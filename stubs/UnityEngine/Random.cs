// Stand-in for UnityEngine.Random (Unity 4 engine): System.Random inside, seeded anew at each start as Unity does;
// a test that needs a known draw sets seed itself.
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rng;

		static Random()
		{
			seed = new System.Random().Next();
			Host.OnReset += () => seed = new System.Random().Next();
		}

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		public static float value { get { return (float)s_Rng.NextDouble(); } }

		/// <summary>Min inclusive, max exclusive (max when min == max).</summary>
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}

		/// <summary>Min and max inclusive.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)s_Rng.NextDouble();
		}

		public static Quaternion rotationUniform
		{
			get
			{
				double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble(), u3 = s_Rng.NextDouble();
				double a = System.Math.Sqrt(1 - u1), b = System.Math.Sqrt(u1);
				double t2 = 2 * System.Math.PI * u2, t3 = 2 * System.Math.PI * u3;
				return new Quaternion((float)(a * System.Math.Sin(t2)), (float)(a * System.Math.Cos(t2)),
					(float)(b * System.Math.Sin(t3)), (float)(b * System.Math.Cos(t3)));
			}
		}
	}
}
