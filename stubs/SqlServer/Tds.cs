// Part of the SQL Server stand-in: reading and writing the TDS 7.4 data types and tokens
// (the wire format of SQL Server that System.Data.SqlClient reads and writes).
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStub
{
    // The TYPE_INFO of a column, a parameter or a return value.
    public class TdsType
    {
        public byte Type;
        public int Length;       // max length in bytes; 0xFFFF for (max) types
        public byte Precision;
        public byte Scale;
        public byte[] Collation;

        public const byte IntN = 0x26, BitN = 0x68, DecimalN = 0x6A, NumericN = 0x6C, MoneyN = 0x6E, FloatN = 0x6D,
            DateTimeN = 0x6F, Guid = 0x24, NVarChar = 0xE7, VarBinary = 0xA5;

        // Czech_CI_AS: the code page 1250 for varchar values
        public static readonly byte[] DefaultCollation = { 0x05, 0x04, 0xD0, 0x00, 0x00 };

        public TdsType(byte type, int length) { Type = type; Length = length; }

        public bool IsPlp { get { return Length == 0xFFFF && (Type == NVarChar || Type == VarBinary || Type == 0xA7 || Type == 0xAD || Type == 0xAF || Type == 0xEF || Type == 0xF1); } }

        // The type that a value of a MariaDB column of this CLR type and size goes back as.
        public static TdsType ForColumn(Type t, long size, int precision, int scale)
        {
            if (t == typeof(int) || t == typeof(ushort)) return new TdsType(IntN, 4);
            if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong)) return new TdsType(IntN, 8);
            if (t == typeof(short) || t == typeof(sbyte)) return new TdsType(IntN, 2);
            if (t == typeof(byte)) return new TdsType(IntN, 1);
            if (t == typeof(bool)) return new TdsType(BitN, 1);
            if (t == typeof(double)) return new TdsType(FloatN, 8);
            if (t == typeof(float)) return new TdsType(FloatN, 4);
            if (t == typeof(DateTime)) return new TdsType(DateTimeN, 8);
            if (t == typeof(System.Guid)) return new TdsType(Guid, 16);
            if (t == typeof(decimal))
            {
                TdsType d = new TdsType(DecimalN, 17);
                d.Precision = (byte)Math.Min(38, Math.Max(1, precision));
                d.Scale = (byte)Math.Min(d.Precision, Math.Max(0, scale));
                d.Length = DecimalLength(d.Precision);
                return d;
            }
            if (t == typeof(byte[])) return new TdsType(VarBinary, size > 0 && size <= 8000 ? 8000 : 0xFFFF);
            TdsType s = new TdsType(NVarChar, size >= 0 && size <= 4000 ? 8000 : 0xFFFF);
            // Every string column carries this one collation, while SQL Server sends each column's
            // own.
            s.Collation = DefaultCollation;
            return s;
        }

        // The type that an OUTPUT parameter goes back as: the type the caller gave, in its nullable form.
        public TdsType ForReturn()
        {
            switch (Type)
            {
                case 0x30: case 0x34: case 0x38: case 0x7F: return new TdsType(IntN, Type == 0x30 ? 1 : Type == 0x34 ? 2 : Type == 0x38 ? 4 : 8);
                case 0x32: return new TdsType(BitN, 1);
                case 0x3B: case 0x3E: return new TdsType(FloatN, Type == 0x3B ? 4 : 8);
                case 0x3C: case 0x7A: case MoneyN: return new TdsType(MoneyN, 8);
                case 0x3A: case 0x3D: case 0x28: case 0x2A: case 0x2B: return new TdsType(DateTimeN, 8);
                case IntN: case BitN: case FloatN: case DateTimeN: case Guid: case DecimalN: case NumericN: return this;
                case 0xA5: case 0xAD: case 0x22: return new TdsType(VarBinary, Length == 0xFFFF || Type == 0x22 ? 0xFFFF : 8000);
                default:
                    TdsType s = new TdsType(NVarChar, Length == 0xFFFF || Type == 0x23 || Type == 0x63 ? 0xFFFF : 8000);
                    s.Collation = DefaultCollation;
                    return s;
            }
        }

        public static int DecimalLength(int precision)
        {
            return precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17;
        }

        public static Encoding EncodingOf(byte[] collation)
        {
            int codePage = 1252;
            if (collation != null)
            {
                try
                {
                    int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
                    codePage = CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage;
                }
                catch (Exception) { }
            }
            try { return Encoding.GetEncoding(codePage); }
            catch (Exception) { return Encoding.GetEncoding(1252); }
        }
    }

    // Reads a TDS request message.
    public class TdsReader
    {
        readonly byte[] data;
        public int Pos;

        public TdsReader(byte[] data, int pos) { this.data = data; Pos = pos; }

        public bool AtEnd { get { return Pos >= data.Length; } }
        public byte Byte() { return data[Pos++]; }
        public ushort UShort() { ushort v = BitConverter.ToUInt16(data, Pos); Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, Pos); Pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(data, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { byte[] b = new byte[n]; Buffer.BlockCopy(data, Pos, b, 0, n); Pos += n; return b; }
        public string Unicode(int chars) { string s = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() { return Unicode(Byte()); }

        // Skips ALL_HEADERS (TDS 7.2 and later) at the start of a batch, RPC or transaction request.
        public void SkipAllHeaders()
        {
            // The headers, the transaction descriptor among them, are skipped unread, while SQL
            // Server acts on them.
            int total = BitConverter.ToInt32(data, Pos);
            Pos += total;
        }

        public TdsType TypeInfo()
        {
            byte t = Byte();
            TdsType ti = new TdsType(t, 0);
            switch (t)
            {
                case 0x1F: break;
                case 0x30: case 0x32: ti.Length = 1; break;
                case 0x34: ti.Length = 2; break;
                case 0x38: case 0x3A: case 0x3B: case 0x7A: ti.Length = 4; break;
                case 0x3C: case 0x3D: case 0x3E: case 0x7F: ti.Length = 8; break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: ti.Length = Byte(); break;
                case 0x6A: case 0x6C: ti.Length = Byte(); ti.Precision = Byte(); ti.Scale = Byte(); break;
                case 0x28: ti.Length = 3; break;
                case 0x29: case 0x2A: case 0x2B: ti.Scale = Byte(); break;
                case 0xA5: case 0xAD: ti.Length = UShort(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: ti.Length = UShort(); ti.Collation = Bytes(5); break;
                case 0x22: ti.Length = Int(); break;
                case 0x23: case 0x63: ti.Length = Int(); ti.Collation = Bytes(5); break;
                case 0xF1: if (Byte() != 0) { BVarChar(); BVarChar(); Unicode(UShort()); } ti.Length = 0xFFFF; break;
                // Types outside this list, such as sql_variant (0x62) or a table-valued parameter
                // (0xF3), end the request here, while SQL Server accepts them.
                default: throw new NotSupportedException("TDS type 0x" + t.ToString("X2") + " is not supported by the stand-in");
            }
            return ti;
        }

        byte[] Plp()
        {
            ulong total = (ulong)Long();
            if (total == ulong.MaxValue) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0) break;
                ms.Write(data, Pos, chunk);
                Pos += chunk;
            }
            return ms.ToArray();
        }

        // Reads a value of the given type; null for NULL.
        public object Value(TdsType ti)
        {
            byte[] b;
            int len;
            switch (ti.Type)
            {
                case 0x1F: return null;
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x7F:
                    len = ti.Length; break;
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xF1:
                    if (ti.IsPlp) { b = Plp(); return b == null ? null : Decode(ti, b); }
                    len = UShort();
                    if (len == 0xFFFF) return null;
                    break;
                case 0x22: case 0x23: case 0x63:
                    len = Int();
                    if (len == -1) return null;
                    break;
                default:
                    len = Byte();
                    if (len == 0) return null;
                    break;
            }
            return Decode(ti, Bytes(len));
        }

        static object Decode(TdsType ti, byte[] b)
        {
            switch (ti.Type)
            {
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26:
                    if (b.Length == 1) return ti.Type == 0x32 ? (object)(b[0] != 0) : b[0];
                    if (b.Length == 2) return BitConverter.ToInt16(b, 0);
                    if (b.Length == 4) return BitConverter.ToInt32(b, 0);
                    return BitConverter.ToInt64(b, 0);
                case 0x68: return b[0] != 0;
                case 0x3B: case 0x3E: case 0x6D:
                    return b.Length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x3C: case 0x7A: case 0x6E:
                    if (b.Length == 4) return BitConverter.ToInt32(b, 0) / 10000m;
                    return (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
                case 0x3A: case 0x3D: case 0x6F:
                    if (b.Length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)BitConverter.ToUInt32(b, 4) * 100000 / 3);
                case 0x28: return DateOf(b, 0);
                case 0x29: return new DateTime(TimeTicks(b, 0, b.Length, ti.Scale)).TimeOfDay;
                case 0x2A: return DateOf(b, b.Length - 3).AddTicks(TimeTicks(b, 0, b.Length - 3, ti.Scale));
                case 0x2B:
                    DateTime utc = DateOf(b, b.Length - 5).AddTicks(TimeTicks(b, 0, b.Length - 5, ti.Scale));
                    return utc.AddMinutes(BitConverter.ToInt16(b, b.Length - 2));
                case 0x24: return new Guid(b);
                case 0x6A: case 0x6C:
                    byte[] mag = new byte[b.Length];
                    Buffer.BlockCopy(b, 1, mag, 0, b.Length - 1);
                    BigInteger n = new BigInteger(mag);
                    if (b[0] == 0) n = -n;
                    return (decimal)n / (decimal)BigInteger.Pow(10, ti.Scale);
                case 0xA5: case 0xAD: case 0x22: return b;
                case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetString(b);
                default: return TdsType.EncodingOf(ti.Collation).GetString(b);
            }
        }

        static DateTime DateOf(byte[] b, int at)
        {
            return new DateTime(1, 1, 1).AddDays(b[at] | (b[at + 1] << 8) | (b[at + 2] << 16));
        }

        static long TimeTicks(byte[] b, int at, int len, int scale)
        {
            long v = 0;
            for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[at + i];
            for (int i = scale; i < 7; i++) v *= 10;
            return v;
        }
    }

    // Writes a TDS response message.
    public class TdsWriter
    {
        public MemoryStream Buffer = new MemoryStream();

        public void Byte(int v) { Buffer.WriteByte((byte)v); }
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void Bytes(byte[] b) { Buffer.Write(b, 0, b.Length); }
        public void Unicode(string s) { Bytes(Encoding.Unicode.GetBytes(s)); }
        public void BVarChar(string s) { Byte(s.Length); Unicode(s); }
        public void UsVarChar(string s) { UShort(s.Length); Unicode(s); }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(3 + 2 * (newValue.Length + oldValue.Length));
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte(newValue.Length); Bytes(newValue);
            Byte(oldValue.Length); Bytes(oldValue);
        }

        public void Done(int token, int status, int curCmd, long count)
        {
            Byte(token);
            UShort(status);
            UShort(curCmd);
            Long(count);
        }

        public void Error(int number, string message, int cls)
        {
            string server = "SqlServerStub";
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            Int(number);
            Byte(1);
            Byte(cls);
            UsVarChar(message);
            BVarChar(server);
            BVarChar("");
            Int(1);
        }

        public void TypeInfo(TdsType t)
        {
            Byte(t.Type);
            switch (t.Type)
            {
                case TdsType.DecimalN: case TdsType.NumericN: Byte(t.Length); Byte(t.Precision); Byte(t.Scale); break;
                case TdsType.NVarChar: UShort(t.Length); Bytes(t.Collation); break;
                case TdsType.VarBinary: UShort(t.Length); break;
                default: Byte(t.Length); break;
            }
        }

        public void ColMetadata(TdsType[] types, string[] names)
        {
            Byte(0x81);
            UShort(types.Length);
            for (int i = 0; i < types.Length; i++)
            {
                // Every column goes out with user type 0 and marked nullable and updatable,
                // whatever its source column is, while SQL Server sets these per column.
                Int(0);           // user type
                UShort(0x0001 | 0x0008);   // nullable, read-write
                TypeInfo(types[i]);
                BVarChar(names[i]);
            }
        }

        public void ReturnValue(int ordinal, string name, TdsType t, object value)
        {
            Byte(0xAC);
            UShort(ordinal);
            BVarChar(name);
            Byte(0x01);
            Int(0);
            UShort(0x0001);
            TypeInfo(t);
            Value(t, value);
        }

        void Plp(byte[] b)
        {
            Long(b.Length);
            if (b.Length > 0) { Int(b.Length); Bytes(b); }
            Int(0);
        }

        // Writes a value in the given type (one of those ForColumn and ForReturn give); null or DBNull for NULL.
        public void Value(TdsType t, object v)
        {
            if (v == null || v is DBNull)
            {
                if (t.IsPlp) Long(-1);
                else if (t.Type == TdsType.NVarChar || t.Type == TdsType.VarBinary) UShort(0xFFFF);
                else Byte(0);
                return;
            }
            switch (t.Type)
            {
                case TdsType.IntN:
                    long l = v is ulong ? (long)(ulong)v : Convert.ToInt64(v, CultureInfo.InvariantCulture);
                    Byte(t.Length);
                    if (t.Length == 1) Byte((byte)l);
                    else if (t.Length == 2) UShort((short)l);
                    else if (t.Length == 4) Int((int)l);
                    else Long(l);
                    break;
                case TdsType.BitN:
                    Byte(1); Byte(Convert.ToBoolean(v, CultureInfo.InvariantCulture) ? 1 : 0); break;
                case TdsType.FloatN:
                    Byte(t.Length);
                    if (t.Length == 4) Bytes(BitConverter.GetBytes(Convert.ToSingle(v, CultureInfo.InvariantCulture)));
                    else Bytes(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                    break;
                case TdsType.MoneyN:
                    long m = (long)decimal.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture) * 10000m);
                    Byte(8); Int((int)(m >> 32)); Int((int)m);
                    break;
                case TdsType.DateTimeN:
                    DateTime d = v is TimeSpan ? new DateTime(1900, 1, 1).Add((TimeSpan)v) : Convert.ToDateTime(v, CultureInfo.InvariantCulture);
                    // Dates before 1753 are clamped to 1753-01-01 here, while SQL Server's
                    // datetime holds no such dates and a conversion to it fails instead.
                    if (d.Year < 1753) d = new DateTime(1753, 1, 1);
                    TimeSpan since = d - new DateTime(1900, 1, 1);
                    int days = (int)Math.Floor(since.TotalDays);
                    long ticks = (since - TimeSpan.FromDays(days)).Ticks;
                    long t300 = (ticks * 3 + 50000) / 100000;
                    if (t300 >= 25920000) { days++; t300 = 0; }
                    Byte(8); Int(days); Int((int)t300);
                    break;
                case TdsType.Guid:
                    Guid g = v is Guid ? (Guid)v : v is byte[] ? new Guid((byte[])v) : new Guid(v.ToString());
                    Byte(16); Bytes(g.ToByteArray());
                    break;
                case TdsType.DecimalN: case TdsType.NumericN:
                    decimal dv = decimal.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture), t.Scale);
                    int[] bits = decimal.GetBits(dv);
                    BigInteger mag = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
                    mag *= BigInteger.Pow(10, t.Scale - ((bits[3] >> 16) & 0xFF));
                    byte[] raw = mag.ToByteArray();
                    byte[] fixedLen = new byte[t.Length - 1];
                    System.Buffer.BlockCopy(raw, 0, fixedLen, 0, Math.Min(raw.Length, fixedLen.Length));
                    Byte(t.Length); Byte(dv < 0 ? 0 : 1); Bytes(fixedLen);
                    break;
                case TdsType.VarBinary:
                    byte[] bin = v is byte[] ? (byte[])v : v is Guid ? ((Guid)v).ToByteArray() : Encoding.UTF8.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    if (t.IsPlp) Plp(bin);
                    else { UShort(bin.Length); Bytes(bin); }
                    break;
                default:
                    string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                        : v is byte[] ? Encoding.UTF8.GetString((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture);
                    byte[] u = Encoding.Unicode.GetBytes(s);
                    if (t.IsPlp) Plp(u);
                    else { UShort(u.Length); Bytes(u); }
                    break;
            }
        }
    }
}
