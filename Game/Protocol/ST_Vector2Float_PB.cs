/*
 * Protobuf-net message for a pair of floats, each required and written as a four-byte fixed32
 * value under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace Protocol
{
	[Serializable, ProtoContract(Name=@"ST_Vector2Float_PB")]
	public class ST_Vector2Float_PB : IExtensible
	{
		private float _X;
		/// <summary>
		/// FixedSize matches the only protobuf wire format for float, so X always costs four bytes,
		/// zero included.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"X", DataFormat = DataFormat.FixedSize)]
		public float X
		{
			get { return _X; }
			set { _X = value; }
		}
		private float _Y;
		[ProtoMember(2, IsRequired = true, Name=@"Y", DataFormat = DataFormat.FixedSize)]
		public float Y
		{
			get { return _Y; }
			set { _Y = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
