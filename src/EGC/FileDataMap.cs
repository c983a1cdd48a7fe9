using System.Collections.Generic;

namespace EGC
{
	/// <summary>
	/// A FileDataReader whose records are kept by the key that GetKey takes from each one.
	/// </summary>
	public abstract class FileDataMap<TMap, TData, TKey> : FileDataReader<TMap, TData> where TMap : FileDataMap<TMap, TData, TKey>, new() where TData : class
	{
		readonly Dictionary<TKey, TData> map = new Dictionary<TKey, TData>();

		protected abstract TKey GetKey( TData data );

		protected override void Clear()
		{
			map.Clear();
		}

		protected override bool Add( TData data )
		{
			TKey key = GetKey( data );
			if (map.ContainsKey( key ))
				return false;
			map.Add( key, data );
			return true;
		}

		/// <summary>
		/// The record with this key, or null when there is none.
		/// </summary>
		public TData GetData( TKey key )
		{
			TData data;
			map.TryGetValue( key, out data );
			return data;
		}

		public bool TryGetData( TKey key, ref TData data )
		{
			TData found;
			if (!map.TryGetValue( key, out found ))
				return false;
			data = found;
			return true;
		}
	}
}
