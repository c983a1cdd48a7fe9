/// <summary>
/// Static front end over EGC.FileDataReader for item rows: Load reads the data at FilePath under
/// Name, and GetKey indexes each row by its eTest value. Get and TryGet look rows up by that key,
/// and LastErrorMsg exposes the reader's last error.
/// </summary>
class Data_Item : EGC.FileDataMap< Data_Item, SData_Item, SData_Item.E >
{
    public static string		Name = "Data_Item";
    public static string		FilePath = "DataCS/Data_Item";

    protected override SData_Item.E		GetKey( SData_Item data )				{ return data.eTest; }

	public static bool					Load()										{ return EGC.FileDataReader<Data_Item,SData_Item>.Inst.Load( FilePath, Name ); }
	public static SData_Item					Get( SData_Item.E key )							{ return EGC.FileDataReader<Data_Item,SData_Item>.Inst.GetData( key ); }
	public static bool					TryGet( SData_Item.E key, ref SData_Item data )		{ return EGC.FileDataReader<Data_Item,SData_Item>.Inst.TryGetData( key, ref data ); }
	public static string				LastErrorMsg								{ get { return EGC.FileDataReader<Data_Item,SData_Item>.Inst.LastError; } }
}
