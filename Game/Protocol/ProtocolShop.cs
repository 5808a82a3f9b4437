/*
 * Declares protobuf-net contracts for the shop. Card, chest and gold sell entries, each priced
 * with a nested ST_Vector3Int_PB, are grouped into sell lists, and MSG_S2C_ShopAsset_PB carries
 * the card list. Further messages cover buying a shop item, energy counts and energy buying, and
 * recharge. Every member except the repeated lists is IsRequired, so each value that is set is
 * written even when it is zero. Each class keeps unknown wire fields in its IExtensible extension
 * object, and for the member-less classes that is everything they hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// Shop, energy and recharge messages that GamePBSerializer keys but 002 lacked.
// Classes whose Read/Write is in GamePBSerializer match those methods field for field; the others carry
// the members the game uses, numbered in the order written here, and go through protobuf-net's
// runtime model. A class with an empty body is only named by GamePBSerializer.
namespace Protocol
{
    /// <summary>
    /// One card offer. Price is a nested message written length-prefixed as field 2, between the
    /// varint fields 1 and 3.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_CardSellEntry_PB")]
    public class ST_CardSellEntry_PB : IExtensible
    {
        /// <summary>
        /// CardID is a plain int identifier with no range enforced here; any int decodes.
        /// </summary>
        private int _CardID;
        [ProtoMember(1, IsRequired = true, Name=@"CardID", DataFormat = DataFormat.TwosComplement)]
        public int CardID
        {
            get { return _CardID; }
            set { _CardID = value; }
        }

        /// <summary>
        /// As a required nested message, Price is written as field 2 whenever it is set, even if
        /// every field inside ST_Vector3Int_PB is zero.
        /// </summary>
        private ST_Vector3Int_PB _Price;
        [ProtoMember(2, IsRequired = true, Name=@"Price", DataFormat = DataFormat.Default)]
        public ST_Vector3Int_PB Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// LeftCount is written even when 0, so a sold-out offer still carries field 3 with value
        /// 0.
        /// </summary>
        private int _LeftCount;
        [ProtoMember(3, IsRequired = true, Name=@"LeftCount", DataFormat = DataFormat.TwosComplement)]
        public int LeftCount
        {
            get { return _LeftCount; }
            set { _LeftCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"ST_CardSell_PB")]
    public class ST_CardSell_PB : IExtensible
    {
        /// <summary>
        /// A single LeftTime at field 1 applies to the whole card list, not to each entry.
        /// </summary>
        private int _LeftTime;
        [ProtoMember(1, IsRequired = true, Name=@"LeftTime", DataFormat = DataFormat.TwosComplement)]
        public int LeftTime
        {
            get { return _LeftTime; }
            set { _LeftTime = value; }
        }

        /// <summary>
        /// Repeated field 2: each ST_CardSellEntry_PB is written as its own field-2 record in list
        /// order, and that order is kept on read. The getter-only list is never replaced; decoding
        /// only adds to it.
        /// </summary>
        private readonly List<ST_CardSellEntry_PB> _List = new List<ST_CardSellEntry_PB>();
        [ProtoMember(2, Name=@"List", DataFormat = DataFormat.Default)]
        public List<ST_CardSellEntry_PB> List
        {
            get { return _List; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A chest offer identified by ChestType and ChestLevel together. Price is field 3 here but
    /// field 2 in the card and gold entries, so edits to one entry type's numbering must not be
    /// copied blindly to another.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_ChestSellEntry_PB")]
    public class ST_ChestSellEntry_PB : IExtensible
    {
        private int _ChestType;
        [ProtoMember(1, IsRequired = true, Name=@"ChestType", DataFormat = DataFormat.TwosComplement)]
        public int ChestType
        {
            get { return _ChestType; }
            set { _ChestType = value; }
        }

        private int _ChestLevel;
        [ProtoMember(2, IsRequired = true, Name=@"ChestLevel", DataFormat = DataFormat.TwosComplement)]
        public int ChestLevel
        {
            get { return _ChestLevel; }
            set { _ChestLevel = value; }
        }

        private ST_Vector3Int_PB _Price;
        [ProtoMember(3, IsRequired = true, Name=@"Price", DataFormat = DataFormat.Default)]
        public ST_Vector3Int_PB Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"ST_ChestSell_PB")]
    public class ST_ChestSell_PB : IExtensible
    {
        /// <summary>
        /// The only member is repeated field 1 of chest entries; with an empty list and no
        /// extension data the message encodes to zero bytes.
        /// </summary>
        private readonly List<ST_ChestSellEntry_PB> _List = new List<ST_ChestSellEntry_PB>();
        [ProtoMember(1, Name=@"List", DataFormat = DataFormat.Default)]
        public List<ST_ChestSellEntry_PB> List
        {
            get { return _List; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A gold offer: GoldCount is field 1 and Price is field 2. These are the same positions as
    /// CardID and Price in ST_CardSellEntry_PB, though the two are separate contracts.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ST_GoldSellEntry_PB")]
    public class ST_GoldSellEntry_PB : IExtensible
    {
        private int _GoldCount;
        [ProtoMember(1, IsRequired = true, Name=@"GoldCount", DataFormat = DataFormat.TwosComplement)]
        public int GoldCount
        {
            get { return _GoldCount; }
            set { _GoldCount = value; }
        }

        private ST_Vector3Int_PB _Price;
        [ProtoMember(2, IsRequired = true, Name=@"Price", DataFormat = DataFormat.Default)]
        public ST_Vector3Int_PB Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"ST_GoldSell_PB")]
    public class ST_GoldSell_PB : IExtensible
    {
        /// <summary>
        /// Same list pattern as ST_ChestSell_PB: field 1, getter-only, filled by Add on read.
        /// </summary>
        private readonly List<ST_GoldSellEntry_PB> _List = new List<ST_GoldSellEntry_PB>();
        [ProtoMember(1, Name=@"List", DataFormat = DataFormat.Default)]
        public List<ST_GoldSellEntry_PB> List
        {
            get { return _List; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_ShopAsset_PB")]
    public class MSG_S2C_ShopAsset_PB : IExtensible
    {
        /// <summary>
        /// The one member is the card sell list at field 1. Whenever it is set, it is written as a
        /// nested message even if the list inside is empty; the chest and gold sell lists are not
        /// part of this message.
        /// </summary>
        private ST_CardSell_PB _CardList;
        [ProtoMember(1, IsRequired = true, Name=@"CardList", DataFormat = DataFormat.Default)]
        public ST_CardSell_PB CardList
        {
            get { return _CardList; }
            set { _CardList = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required ints, ShopType at field 1 and ShopItem at field 2. Both are written even when
    /// 0, so 0 reaches the reader as a real value rather than an absent one.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_BuyShop_PB")]
    public class MSG_C2S_BuyShop_PB : IExtensible
    {
        private int _ShopType;
        [ProtoMember(1, IsRequired = true, Name=@"ShopType", DataFormat = DataFormat.TwosComplement)]
        public int ShopType
        {
            get { return _ShopType; }
            set { _ShopType = value; }
        }

        private int _ShopItem;
        [ProtoMember(2, IsRequired = true, Name=@"ShopItem", DataFormat = DataFormat.TwosComplement)]
        public int ShopItem
        {
            get { return _ShopItem; }
            set { _ShopItem = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// With no members, any fields read for it are kept in the extension object and written back
    /// out.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_BuyShop_PB")]
    public class MSG_S2C_BuyShop_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three required counters, each a plain varint: EnergyCount at 1, MaxEnergyCount at 2 and
    /// LeftTime at 3. Nothing in this class keeps EnergyCount at or below MaxEnergyCount; the
    /// values are carried exactly as set.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_EnergyAssetInfo_PB")]
    public class MSG_S2C_EnergyAssetInfo_PB : IExtensible
    {
        private int _EnergyCount;
        [ProtoMember(1, IsRequired = true, Name=@"EnergyCount", DataFormat = DataFormat.TwosComplement)]
        public int EnergyCount
        {
            get { return _EnergyCount; }
            set { _EnergyCount = value; }
        }

        private int _MaxEnergyCount;
        [ProtoMember(2, IsRequired = true, Name=@"MaxEnergyCount", DataFormat = DataFormat.TwosComplement)]
        public int MaxEnergyCount
        {
            get { return _MaxEnergyCount; }
            set { _MaxEnergyCount = value; }
        }

        private int _LeftTime;
        [ProtoMember(3, IsRequired = true, Name=@"LeftTime", DataFormat = DataFormat.TwosComplement)]
        public int LeftTime
        {
            get { return _LeftTime; }
            set { _LeftTime = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Fields are numbered ProductId 1, ChannelID 2, TransactionID 3 and Amount 4.
    /// MSG_S2C_PreRecharge_PB reuses the names ProductId, TransactionID and Amount but at numbers
    /// 2, 3 and 5, so matching fields across the two messages go by name, not by number.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_PreRecharge_PB")]
    public class MSG_C2S_PreRecharge_PB : IExtensible
    {
        private string _ProductId;
        [ProtoMember(1, IsRequired = true, Name=@"ProductId", DataFormat = DataFormat.Default)]
        public string ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private int _ChannelID;
        [ProtoMember(2, IsRequired = true, Name=@"ChannelID", DataFormat = DataFormat.TwosComplement)]
        public int ChannelID
        {
            get { return _ChannelID; }
            set { _ChannelID = value; }
        }

        /// <summary>
        /// A ulong under TwosComplement is a plain unsigned varint: a TransactionID below 128 takes
        /// one byte, and values of 2^63 or more take the full ten.
        /// </summary>
        private ulong _TransactionID;
        [ProtoMember(3, IsRequired = true, Name=@"TransactionID", DataFormat = DataFormat.TwosComplement)]
        public ulong TransactionID
        {
            get { return _TransactionID; }
            set { _TransactionID = value; }
        }

        /// <summary>
        /// Amount is an int, unlike the ulong TransactionID, so it tops out at 2,147,483,647, and a
        /// negative value would encode as ten bytes.
        /// </summary>
        private int _Amount;
        [ProtoMember(4, IsRequired = true, Name=@"Amount", DataFormat = DataFormat.TwosComplement)]
        public int Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_PreRecharge_PB")]
    public class MSG_S2C_PreRecharge_PB : IExtensible
    {
        /// <summary>
        /// ResultCode is a bare int, not an enum like RetCode further down, so any value decodes
        /// without a mapping check.
        /// </summary>
        private int _ResultCode;
        [ProtoMember(1, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.TwosComplement)]
        public int ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }

        private string _ProductId;
        [ProtoMember(2, IsRequired = true, Name=@"ProductId", DataFormat = DataFormat.Default)]
        public string ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private ulong _TransactionID;
        [ProtoMember(3, IsRequired = true, Name=@"TransactionID", DataFormat = DataFormat.TwosComplement)]
        public ulong TransactionID
        {
            get { return _TransactionID; }
            set { _TransactionID = value; }
        }

        /// <summary>
        /// CPOrderID is field 4 here and field 1 in MSG_C2S_SDKRecharge_PB; this class only carries
        /// it as a string and does no parsing.
        /// </summary>
        private string _CPOrderID;
        [ProtoMember(4, IsRequired = true, Name=@"CPOrderID", DataFormat = DataFormat.Default)]
        public string CPOrderID
        {
            get { return _CPOrderID; }
            set { _CPOrderID = value; }
        }

        private int _Amount;
        [ProtoMember(5, IsRequired = true, Name=@"Amount", DataFormat = DataFormat.TwosComplement)]
        public int Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Eight required members mixing ints and strings. The property here is ProductID with a
    /// capital D, unlike ProductId in the pre-recharge messages; that matters only to code using
    /// the properties, since the wire carries field numbers.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_SDKRecharge_PB")]
    public class MSG_C2S_SDKRecharge_PB : IExtensible
    {
        private string _CPOrderID;
        [ProtoMember(1, IsRequired = true, Name=@"CPOrderID", DataFormat = DataFormat.Default)]
        public string CPOrderID
        {
            get { return _CPOrderID; }
            set { _CPOrderID = value; }
        }

        private int _ChannelID;
        [ProtoMember(2, IsRequired = true, Name=@"ChannelID", DataFormat = DataFormat.TwosComplement)]
        public int ChannelID
        {
            get { return _ChannelID; }
            set { _ChannelID = value; }
        }

        /// <summary>
        /// ResultCode is field 3 here but field 1 in MSG_S2C_PreRecharge_PB; the same name does not
        /// mean the same slot.
        /// </summary>
        private int _ResultCode;
        [ProtoMember(3, IsRequired = true, Name=@"ResultCode", DataFormat = DataFormat.TwosComplement)]
        public int ResultCode
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }

        private int _Amount;
        [ProtoMember(4, IsRequired = true, Name=@"Amount", DataFormat = DataFormat.TwosComplement)]
        public int Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        /// <summary>
        /// PurchaseTS is carried as a string, so this class applies no time parsing or range check
        /// to it.
        /// </summary>
        private string _PurchaseTS;
        [ProtoMember(5, IsRequired = true, Name=@"PurchaseTS", DataFormat = DataFormat.Default)]
        public string PurchaseTS
        {
            get { return _PurchaseTS; }
            set { _PurchaseTS = value; }
        }

        private string _ProductID;
        [ProtoMember(6, IsRequired = true, Name=@"ProductID", DataFormat = DataFormat.Default)]
        public string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        /// <summary>
        /// ChannelOrderID and PurchaseID at fields 7 and 8 are plain strings, written whenever set
        /// and decoded as UTF-8 text.
        /// </summary>
        private string _ChannelOrderID;
        [ProtoMember(7, IsRequired = true, Name=@"ChannelOrderID", DataFormat = DataFormat.Default)]
        public string ChannelOrderID
        {
            get { return _ChannelOrderID; }
            set { _ChannelOrderID = value; }
        }

        private string _PurchaseID;
        [ProtoMember(8, IsRequired = true, Name=@"PurchaseID", DataFormat = DataFormat.Default)]
        public string PurchaseID
        {
            get { return _PurchaseID; }
            set { _PurchaseID = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_SDKRecharge_PB")]
    public class MSG_S2C_SDKRecharge_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required counts at fields 1 and 2; both are written even when 0, so a reader always
    /// receives both.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_S2C_RechargeSuccess_PB")]
    public class MSG_S2C_RechargeSuccess_PB : IExtensible
    {
        private int _BuyCount;
        [ProtoMember(1, IsRequired = true, Name=@"BuyCount", DataFormat = DataFormat.TwosComplement)]
        public int BuyCount
        {
            get { return _BuyCount; }
            set { _BuyCount = value; }
        }

        private int _GiveCount;
        [ProtoMember(2, IsRequired = true, Name=@"GiveCount", DataFormat = DataFormat.TwosComplement)]
        public int GiveCount
        {
            get { return _GiveCount; }
            set { _GiveCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_RechargeSuccessDetail_PB")]
    public class MSG_S2C_RechargeSuccessDetail_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_BuyAssetInfo_PB")]
    public class MSG_S2C_BuyAssetInfo_PB : IExtensible
    {
        /// <summary>
        /// A single required int at field 1, written even when 0.
        /// </summary>
        private int _EnergyRemainBuyCount;
        [ProtoMember(1, IsRequired = true, Name=@"EnergyRemainBuyCount", DataFormat = DataFormat.TwosComplement)]
        public int EnergyRemainBuyCount
        {
            get { return _EnergyRemainBuyCount; }
            set { _EnergyRemainBuyCount = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// With no members, an instance encodes to zero bytes unless its extension object holds data.
    /// </summary>
    [Serializable, ProtoContract(Name=@"MSG_C2S_EnergyBuy_PB")]
    public class MSG_C2S_EnergyBuy_PB : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name=@"MSG_S2C_EnergyBuyResualt_PB")]
    public class MSG_S2C_EnergyBuyResualt_PB : IExtensible
    {
        /// <summary>
        /// The initializer is EBR_SUCCESS, the enum's zero, so a new instance reports success until
        /// RetCode is set. Being required, it is written as its varint value, 0 to 4, even when it
        /// is 0.
        /// </summary>
        private MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode _RetCode = MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode.EBR_SUCCESS;
        [ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = DataFormat.TwosComplement)]
        public MSG_S2C_EnergyBuyResualt_PB.E_EnergyBuyResualtCode RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }

        /// <summary>
        /// Each ProtoEnum Value fixes the number used on the wire. Renaming or reordering the
        /// members leaves encoded bytes unchanged, but changing a Value changes what the other side
        /// decodes.
        /// </summary>
        [ProtoContract(Name=@"E_EnergyBuyResualtCode")]
        public enum E_EnergyBuyResualtCode
        {
            [ProtoEnum(Name=@"EBR_SUCCESS", Value=0)]
            EBR_SUCCESS = 0,
            [ProtoEnum(Name=@"EBR_FAIL_DIAMONDLESS", Value=1)]
            EBR_FAIL_DIAMONDLESS = 1,
            [ProtoEnum(Name=@"EBR_FAIL_MAXCOUNT", Value=2)]
            EBR_FAIL_MAXCOUNT = 2,
            [ProtoEnum(Name=@"EBR_FAIL_MAXENERGY", Value=3)]
            EBR_FAIL_MAXENERGY = 3,
            [ProtoEnum(Name=@"EBR_FAIL_OTHERS", Value=4)]
            EBR_FAIL_OTHERS = 4
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
