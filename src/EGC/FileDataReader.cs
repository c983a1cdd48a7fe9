using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace EGC
{
	/// <summary>
	/// One shared table per TMap, read from a binary file in Resources: the file is a run of
	/// fixed-size records laid out as TData's StructLayout declares, with no header.
	/// </summary>
	public abstract class FileDataReader<TMap, TData> where TMap : FileDataReader<TMap, TData>, new() where TData : class
	{
		static TMap inst;
		public static TMap Inst { get { if (inst == null) inst = new TMap(); return inst; } }

		public string LastError { get; private set; }

		protected abstract void Clear();
		protected abstract bool Add( TData data );

		/// <summary>
		/// Reads every record of the file at path; on failure the table is left empty and LastError
		/// says why.
		/// </summary>
		public bool Load( string path, string name )
		{
			Clear();
			LastError = Read( path, name );
			if (LastError == null)
				return true;
			Clear();
			return false;
		}

		string Read( string path, string name )
		{
			TextAsset asset = Resources.Load<TextAsset>( path );
			if (asset == null)
				return name + ": file not found: " + path;
			byte[] bytes = asset.bytes;
			int size = Marshal.SizeOf( typeof(TData) );
			if (bytes.Length % size != 0)
				return name + ": file size " + bytes.Length + " is not a multiple of the record size " + size;

			GCHandle handle = GCHandle.Alloc( bytes, GCHandleType.Pinned );
			try
			{
				IntPtr start = handle.AddrOfPinnedObject();
				for (int i = 0; i < bytes.Length; i += size)
				{
					if (!Add( (TData)Marshal.PtrToStructure( start + i, typeof(TData) ) ))
						return name + ": duplicate key in record " + (i / size);
				}
			}
			finally
			{
				handle.Free();
			}
			return null;
		}
	}
}
