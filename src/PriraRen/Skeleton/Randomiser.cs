namespace PriraRen.Skeleton
{
	public static class Randomiser
	{
		/// <summary>
		/// A shuffled copy of a_collection (Fisher-Yates over UnityEngine.Random); the original is
		/// left as it is.
		/// </summary>
		public static T[] RandomiseCollection<T>(T[] a_collection)
		{
			T[] t_result = (T[])a_collection.Clone();
			for (int i = t_result.Length - 1; i > 0; i--)
			{
				int t_other = UnityEngine.Random.Range(0, i + 1);
				T t_item = t_result[i];
				t_result[i] = t_result[t_other];
				t_result[t_other] = t_item;
			}
			return t_result;
		}
	}
}
