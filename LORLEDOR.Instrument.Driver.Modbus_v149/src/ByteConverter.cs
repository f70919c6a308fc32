/*
 * Converts between raw Modbus register bytes and typed setting values. ConvertBytes places each
 * incoming byte by its register's Position, orders the bytes for the host's BitConverter, and then
 * decodes them by the setting's DataType. ConvertToBytes runs the reverse path: it encodes the
 * value in host order, cuts or reorders it to two bytes per register, and maps the bytes back onto
 * registers. Both methods need an IModbusSetting. They return null for any other setting, for a
 * DataType they do not handle, or when a conversion throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Driver.Modbus_v149
{
	public class ByteConverter : IByteConverter
	{
		public object ConvertBytes(ISetting setting, byte[] data, EndianType endian)
		{
			IModbusSetting modbusSetting = setting as IModbusSetting;
			if (modbusSetting == null)
			{
				return null;
			}
			try
			{
				// Each byte is keyed by its register's Position times two, plus its half of that
				// register. Sorting by key therefore gives register-position order, whatever order
				// Registers is listed in. Bytes beyond data.Length are skipped, so short data
				// gives fewer bytes and usually a failed conversion below.
				IList<KeyValuePair<int, byte>> indexedBytes = new List<KeyValuePair<int, byte>>();
				object result = null;
				for (int i = 0; i < modbusSetting.Registers.Count * 2; i++)
				{
					int position = i / 2;
					int key = modbusSetting.Registers[position].Position * 2 + i % 2;
					if (i < data.Length)
					{
						indexedBytes.Add(new KeyValuePair<int, byte>(key, data[i]));
					}
				}
				// Bytes are reversed only when the requested endianness differs from the host's,
				// and strings are never reversed so their characters stay in reading order.
				// Example: a big-endian setting with registers at Positions 0 and 1 and data 00 01
				// 00 02, on a little-endian host, becomes 02 00 01 00, which ToInt32 reads as
				// 65538.
				IList<byte> orderedBytes = ((BitConverter.IsLittleEndian && endian == EndianType.BigEndian) || (!BitConverter.IsLittleEndian && endian == EndianType.LittleEndian)) ? (modbusSetting.DataType == typeof(string) ? indexedBytes.OrderBy((KeyValuePair<int, byte> b) => b.Key).Select((KeyValuePair<int, byte> b) => b.Value).ToList() : indexedBytes.OrderByDescending((KeyValuePair<int, byte> b) => b.Key).Select((KeyValuePair<int, byte> b) => b.Value).ToList()) : indexedBytes.OrderBy((KeyValuePair<int, byte> b) => b.Key).Select((KeyValuePair<int, byte> b) => b.Value).ToList();
				if (modbusSetting.DataType == typeof(IBitmap) || modbusSetting.DataType == typeof(INibble) || modbusSetting.DataType == typeof(int))
				{
					// Two bytes (one register) are read as a 16-bit value and widened to int. Any
					// other count is read as 32 bits, so fewer than four bytes throws and the
					// catch returns null.
					result = ((orderedBytes.Count != 2) ? BitConverter.ToInt32(orderedBytes.ToArray(), 0) : BitConverter.ToInt16(orderedBytes.ToArray(), 0));
				}
				else if (modbusSetting.DataType == typeof(uint))
				{
					result = ((orderedBytes.Count != 2) ? BitConverter.ToUInt32(orderedBytes.ToArray(), 0) : BitConverter.ToUInt16(orderedBytes.ToArray(), 0));
				}
				else if (modbusSetting.DataType == typeof(float))
				{
					result = BitConverter.ToSingle(orderedBytes.ToArray(), 0);
				}
				else if (modbusSetting.DataType == typeof(bool))
				{
					if (orderedBytes.Count == 1)
					{
						// A single byte is used as it is. The result is true only when the decoded
						// value is exactly 1, so any other non-zero value gives false.
						result = (int)orderedBytes[0];
					}
					else
					{
						result = ((orderedBytes.Count != 2) ? BitConverter.ToInt32(orderedBytes.ToArray(), 0) : BitConverter.ToInt16(orderedBytes.ToArray(), 0));
					}
					result = ((int)result == 1);
				}
				else if (modbusSetting.DataType == typeof(string))
				{
					// The text ends at the first NUL, so zero-filled padding registers are cut
					// off, and the remainder is trimmed of whitespace.
					string text = ASCIIEncoding.ASCII.GetString(orderedBytes.ToArray());
					int nullIndex = text.IndexOf('\0');
					if (nullIndex > -1)
					{
						text = ((nullIndex > 0) ? text.Substring(0, nullIndex) : string.Empty);
					}
					result = text.Trim();
				}
				else if (modbusSetting.DataType == typeof(DateTimeOffset))
				{
					int value = ((orderedBytes.Count != 2) ? BitConverter.ToInt32(orderedBytes.ToArray(), 0) : BitConverter.ToInt16(orderedBytes.ToArray(), 0));
					// The value counts seconds from the Unix epoch. The DateTime has unspecified
					// kind, so converting it to DateTimeOffset gives it the host's local offset.
					DateTime dateTime = new DateTime(1970, 1, 1);
					result = (DateTimeOffset)dateTime.AddSeconds(value);
				}
				else if (modbusSetting.DataType == typeof(TimeSpan))
				{
					int seconds = ((orderedBytes.Count != 2) ? BitConverter.ToInt32(orderedBytes.ToArray(), 0) : BitConverter.ToInt16(orderedBytes.ToArray(), 0));
					result = new TimeSpan(0, 0, seconds);
				}
				return result;
			}
			catch (Exception)
			{
				// Failures such as too few bytes for the chosen conversion, or null data, come
				// back as null instead of an exception.
				return null;
			}
		}

		public byte[] ConvertToBytes(ISetting setting, object value, EndianType endian)
		{
			IModbusSetting modbusSetting = setting as IModbusSetting;
			if (modbusSetting == null)
			{
				return null;
			}
			try
			{
				byte[] array = null;
				// Each branch yields bytes in host byte order. The reordering below fits them to
				// the requested endianness and the register count.
				if (modbusSetting.DataType == typeof(IBitmap))
				{
					array = BitConverter.GetBytes((int)value);
				}
				else if (modbusSetting.DataType == typeof(INibble))
				{
					array = BitConverter.GetBytes((int)value);
				}
				else if (modbusSetting.DataType == typeof(int))
				{
					array = BitConverter.GetBytes((int)value);
				}
				else if (modbusSetting.DataType == typeof(uint))
				{
					array = BitConverter.GetBytes((uint)value);
				}
				else if (modbusSetting.DataType == typeof(float))
				{
					array = BitConverter.GetBytes((float)value);
				}
				else if (modbusSetting.DataType == typeof(bool) && modbusSetting.RegisterType.ToUpper() == "COIL")
				{
					// Coils write true as 00 FF and other booleans write 01 00, both before
					// reordering; false is two zero bytes in both cases.
					array = (((bool)value) ? new byte[2] { 0, byte.MaxValue } : new byte[2]);
				}
				else if (modbusSetting.DataType == typeof(bool))
				{
					array = (((bool)value) ? new byte[2] { 1, 0 } : new byte[2]);
				}
				else if (modbusSetting.DataType == typeof(string))
				{
					string text = ((string)value).Trim();
					int nullIndex = text.IndexOf('\0');
					if (nullIndex > -1)
					{
						text = ((nullIndex > 0) ? text.Substring(0, nullIndex) : string.Empty);
					}
					IList<byte> list = ASCIIEncoding.ASCII.GetBytes(text).ToList();
					int byteCount = modbusSetting.Registers.Count * 2;
					// Pads with zeros up to two bytes per register. Longer text is not shortened
					// here, but the Take below cuts it.
					for (int i = 1; i <= byteCount; i++)
					{
						if (i > list.Count)
						{
							list.Add(0);
						}
					}
					array = list.ToArray();
				}
				else if (modbusSetting.DataType == typeof(DateTimeOffset))
				{
					DateTimeOffset dateTimeOffset = (DateTimeOffset)value;
					// The epoch is taken in the value's own offset, so the count is wall-clock
					// seconds in that offset; 00:01:40 on the epoch day at +02:00 gives 100.
					DateTimeOffset epoch = new DateTimeOffset(1970, 1, 1, 0, 0, 0, dateTimeOffset.Offset);
					TimeSpan timeSpan = dateTimeOffset - epoch;
					array = BitConverter.GetBytes((int)timeSpan.TotalSeconds);
				}
				else if (modbusSetting.DataType == typeof(TimeSpan))
				{
					TimeSpan timeSpan2 = (TimeSpan)value;
					array = BitConverter.GetBytes((int)timeSpan2.TotalSeconds);
				}
				if (array == null)
				{
					return null;
				}
				KeyValuePair<int, byte>[] source = array.Select((byte b, int i) => new KeyValuePair<int, byte>(i, b)).ToArray();
				// On a big-endian host asked for little-endian, all bytes are reversed before the
				// Take, so the low-order bytes are the ones kept.
				if (!BitConverter.IsLittleEndian && endian == EndianType.LittleEndian && modbusSetting.DataType != typeof(string))
				{
					source = source.OrderByDescending((KeyValuePair<int, byte> b) => b.Key).Take(modbusSetting.Registers.Count * 2).Select((KeyValuePair<int, byte> b, int i) => new KeyValuePair<int, byte>(i, b.Value))
						.ToArray();
				}
				else
				{
					// On a little-endian host the low-order bytes come first, so Take keeps them,
					// and a big-endian request reverses only what was kept. Example: int 1 with
					// one register goes 01 00 00 00, then 01 00, then 00 01.
					source = source.Take(modbusSetting.Registers.Count * 2).ToArray();
					if (BitConverter.IsLittleEndian && endian == EndianType.BigEndian && modbusSetting.DataType != typeof(string))
					{
						source = source.OrderByDescending((KeyValuePair<int, byte> b) => b.Key).Select((KeyValuePair<int, byte> b, int i) => new KeyValuePair<int, byte>(i, b.Value))
							.ToArray();
					}
				}
				// Each byte is paired with the register whose Position equals its index divided by
				// two. Bytes matching no register Position are dropped, and the result comes out
				// in byte-index order.
				KeyValuePair<int, IRegister>[] sr = modbusSetting.Registers.Select((IRegister b, int i) => new KeyValuePair<int, IRegister>(i, b)).ToArray();
				return (from ba in source
					join r in sr on ba.Key / 2 equals r.Value.Position
					select new
					{
						RegisterOrder = ba.Key,
						ByteOrder = r.Key,
						Data = ba.Value,
						Register = r.Value
					} into rb
					orderby rb.RegisterOrder, rb.ByteOrder
					select rb.Data).ToArray();
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
