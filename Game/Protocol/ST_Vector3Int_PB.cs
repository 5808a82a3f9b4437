/*
 * Protobuf-net message for three integer coordinates, tags 1 to 3, all required, so zero
 * coordinates are still written.
 */
using System;
using ProtoBuf;

namespace Protocol
{
	[Serializable, ProtoContract(Name=@"ST_Vector3Int_PB")]
	public class ST_Vector3Int_PB : IExtensible
	{
		private int _X;
		/// <summary>
		/// TwosComplement varints make a small positive X cheap, but a negative coordinate such as
		/// -1 takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"X", DataFormat = DataFormat.TwosComplement)]
		public int X
		{
			get { return _X; }
			set { _X = value; }
		}
		private int _Y;
		[ProtoMember(2, IsRequired = true, Name=@"Y", DataFormat = DataFormat.TwosComplement)]
		public int Y
		{
			get { return _Y; }
			set { _Y = value; }
		}
		private int _Z;
		[ProtoMember(3, IsRequired = true, Name=@"Z", DataFormat = DataFormat.TwosComplement)]
		public int Z
		{
			get { return _Z; }
			set { _Z = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
