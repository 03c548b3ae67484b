using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Syncfusion.Olap.Data;
using Syncfusion.Olap.Engine;
using Syncfusion.Olap.Reports;

namespace Syncfusion.Dashboard.JavaScript.Olap
{
    /// <summary>
    /// Packs reports for the round trip through the browser, and describes a drillable cell.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// GZip of the UTF-8 text, in Base64.
        /// </summary>
        public static string Compress(string text)
        {
            using (var output = new MemoryStream())
            {
                using (var zip = new GZipStream(output, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                    zip.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// The text that Compress packed.
        /// </summary>
        public static string Decompress(string text)
        {
            using (var input = new MemoryStream(Convert.FromBase64String(text)))
            using (var zip = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(zip, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// The report as XML, packed by Compress.
        /// </summary>
        public static string SerializeOlapReport(OlapReport report)
        {
            return Compress(Syncfusion.Olap.Common.Common.SerializeObject<OlapReport>(report));
        }

        /// <summary>
        /// "memberUniqueName::levelUniqueName::caption::expandableState" of the cell's member.
        /// </summary>
        public static string GetDrillData(PivotCellDescriptor cell)
        {
            return GetDrillData(cell, null);
        }

        /// <summary>
        /// As GetDrillData(cell), with the unique names of the members on the cell's position
        /// ("a##b") in place of the member's own unique name when positions are given.
        /// </summary>
        public static string GetDrillData(PivotCellDescriptor cell, List<PositionInfo> positions)
        {
            Member member = cell.Tag as Member ?? new Member();
            string uniqueName = positions != null && positions.Count > 0
                ? string.Join("##", positions.SelectMany(p => p.Members).Select(m => m.UniqueName))
                : member.UniqueName;
            return string.Join("::", uniqueName, member.LevelUniqueName, member.Caption ?? cell.CellValue, ((int)cell.ExpandableState).ToString());
        }

        /// <summary>
        /// The drill positions that ObjectStateFormatter packed, read back with only the position types
        /// allowed: any other type in the text is refused with a SerializationException.
        /// </summary>
        public static List<PositionInfo> DeserializePositions(string text)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(text)))
            {
                // The formatter's two marker bytes and value token, then the length of the binary
                // graph in 7-bit groups, come before the graph itself.
                stream.Position = 3;
                int b;
                do b = stream.ReadByte(); while (b > 0x7F);
                return new BinaryFormatter { Binder = new PositionsBinder() }.Deserialize(stream) as List<PositionInfo>;
            }
        }

        private sealed class PositionsBinder : SerializationBinder
        {
            private static readonly Type[] Allowed = { typeof(List<PositionInfo>), typeof(PositionInfo), typeof(List<Member>), typeof(Member) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Allowed.FirstOrDefault(t => t.FullName == typeName);
                if (type == null)
                    throw new SerializationException(typeName + " is not a drill position type.");
                return type;
            }
        }
    }
}
