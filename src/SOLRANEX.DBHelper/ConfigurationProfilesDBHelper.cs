/*
 * Loads, saves and clones configuration profiles through stored procedures, and renders one
 * profile as an XML document for a terminal. Saving picks update or insert by Id, and cloning
 * first inserts a fresh profile so that its new Id can be handed to the clone procedure together
 * with the source Id. The export walks the profile's parameter definitions in ParamterId order and
 * matches each to stored values by RefrenceId. Single values become SD elements under Parameters,
 * multi-valued ones become TABLE elements directly under DEVICE, and terminal and merchant ids are
 * added last.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using SOLRANEX.Utilities;
using System;
using System.Data;
using System.Linq;
using System.Xml;

namespace SOLRANEX.DBHelper
{
    public class ConfigurationProfilesDBHelper
    {

        private static string Id = "@Id";
        private static string CreatedDate = "@CreatedDate";
        private static string ConfigurationVersion = "@ConfigurationVersion";
        private static string LastModifiedDate = "@LastModifiedDate";
        private static string VersionMD5 = "@VersionMD5";
        private static string CompressedVersionMD5 = "@CompressedVersionMD5";

        //Select
        public static ConfigurationProfile GetConfigurationProfile(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);
            var result = DataAccessDapper.SelectSingleObject<ConfigurationProfile>(true, Procedures.solranex_ConfigurationProfilesSelect.ToString(), p);
            return result;
        }

        // Clone Configuration Profile 
        public static int CloneConfigurationProfile(int configurationProfileId)
        {

            ConfigurationProfile profile = new ConfigurationProfile();
            profile.CreatedDate = DateTime.Now;
            // Each clone gets a new GUID string as its version, so two clones of the same source
            // never share a version value.
            profile.ConfigurationVersion = Guid.NewGuid().ToString();
            // The new profile must be saved first because the clone procedure needs its Id; Id is
            // never set before this call, so the save takes the insert path unless the type gives
            // Id a positive default.
            profile.Id = SaveConfigurationProfile(profile);
            var p = new DynamicParameters();

            p.Add("@NewProfileId", profile.Id);
            p.Add("@OldProfileId", configurationProfileId);
            // Source and target ids are passed by name, and the scalar the procedure returns is
            // discarded; the method reports the new profile's Id.
            DataAccessDapper.ExecuteScalar(true, Procedures.solranex_CloneConfigurationProfile.ToString(), p);
            return profile.Id;

        }

        //Save [Insert - Update]
        public static int SaveConfigurationProfile(ConfigurationProfile entity)
        {
            // Stays -1 when entity is null, telling the caller nothing was saved.
            int Id = -1;
            if (entity != null)
            {
                // A positive Id updates the existing row; 0 or a negative Id inserts a new one.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    Object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ConfigurationProfilesUpdate.ToString(), p);
                    // Convert.ToInt32 turns a null scalar into 0, and a value outside the int
                    // range throws.
                    Id = Convert.ToInt32(result);

                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    Object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ConfigurationProfilesInsert.ToString(), p);
                    Id = Convert.ToInt32(result);

                }
            }

            return Id;
        }

        //Wrapers

        private static DynamicParameters WrapeObjectUpdate(ConfigurationProfile objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(CreatedDate, objectModel.CreatedDate);
            p.Add(ConfigurationVersion, objectModel.ConfigurationVersion);
            p.Add(LastModifiedDate, objectModel.LastModifiedDate);
            p.Add(VersionMD5, objectModel.VersionMd5);
            p.Add(CompressedVersionMD5, objectModel.CompressedVersionMd5);

            return p;

        }

        private static DynamicParameters WrapeObjectInsert(ConfigurationProfile objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(CreatedDate, objectModel.CreatedDate);
            p.Add(ConfigurationVersion, objectModel.ConfigurationVersion);
            p.Add(LastModifiedDate, objectModel.LastModifiedDate);
            p.Add(VersionMD5, objectModel.VersionMd5);
            p.Add(CompressedVersionMD5, objectModel.CompressedVersionMd5);
            return p;

        }

        /// <summary>
        /// Export Configuration Profile to XML
        /// </summary>
        /// <param name="configurationProfileId">Configuration Profile ID</param> 
        public static string ExportConfigurationXML(int configurationProfileId, string terminalId, string merchantId)
        {

            // The document always has a DEVICE root, so an unknown profile id yields just the
            // empty DEVICE element.
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement device = xmlDoc.CreateElement("DEVICE");
            xmlDoc.AppendChild(device);
            // The profile is read only to check that it exists; none of its fields are written
            // into the XML.
            var profile = GetConfigurationProfile(configurationProfileId);
            if (profile != null)
            {

                // Parameters holds only SD elements, while every TABLE element is appended to
                // DEVICE beside it.
                XmlElement root = xmlDoc.CreateElement("Parameters");
                device.AppendChild(root);
                var table = xmlDoc.CreateElement("TABLE");

                var parameters = ConfigurationProfileParamtersDBHelper.GetAllConfigurationProfileParamters(configurationProfileId);
                // Sorting by ParamterId fixes the order of SD and TABLE elements in the output.
                var definedParameters = ParametersDBHelper.GetAllParameters(configurationProfileId).Distinct().OrderBy(p => p.ParamterId).ToList();

                foreach (var item in definedParameters)
                {
                    var pName = new ConfigParametersEnum();
                    var paramType = new ConfigParameterTypeEnum();
                    Enum.TryParse(item.Name, out pName);
                    Enum.TryParse(item.Type, out paramType);

                    // Multi-valued definitions branch on Type, and only "file", "DefinedTable" and
                    // the table enum name produce output; any other multi type is skipped.
                    if (item.IsMulti == true)
                    {
                        if (item.Type == "file")
                        {
                            // Files
                            var filesIds = parameters.Where(p => p.ParameterId == item.RefrenceId).ToList();
                            table = xmlDoc.CreateElement("TABLE");
                            table.SetAttribute("TID", item.ParamterId.ToString());
                            table.SetAttribute("NAME", "FILES");
                            table.SetAttribute("COL", "2");
                            // ROW is the number of stored file values, for example three values
                            // give ROW="3".
                            table.SetAttribute("ROW", filesIds.Count().ToString());
                            XmlElement tableColumn = xmlDoc.CreateElement("COLUMN");
                            tableColumn.SetAttribute("NAME", "FileName");
                            tableColumn.SetAttribute("COLNUM", "0");
                            table.AppendChild(tableColumn);
                            tableColumn = xmlDoc.CreateElement("COLUMN");
                            tableColumn.SetAttribute("NAME", "FileContent");
                            tableColumn.SetAttribute("COLNUM", "1");
                            table.AppendChild(tableColumn);
                            table.AppendChild(tableColumn);

                            //Rows
                            int i = 1;
                            foreach (var file in filesIds)
                            {
                                // Each stored value must be a numeric terminal file id;
                                // Int32.Parse throws on any other text.
                                var fileId = Int32.Parse(file.ParamterValue);
                                TerminalFile fileObject = TerminalFilesDBHelper.GetTerminalFile(fileId);

                                var tableRow = xmlDoc.CreateElement("ROW");
                                tableRow.SetAttribute("ID", i.ToString());

                                tableColumn = xmlDoc.CreateElement("COL");
                                tableColumn.SetAttribute("ID", "0");
                                tableColumn.InnerText = fileObject.FileName;
                                tableRow.AppendChild(tableColumn);

                                tableColumn = xmlDoc.CreateElement("COL");
                                tableColumn.SetAttribute("ID", "1");
                                // The file content bytes are written as text through HexConverter
                                // so they fit inside the element.
                                tableColumn.InnerText = HexConverter.ByteArrayToString(fileObject.FileContent);
                                tableRow.AppendChild(tableColumn);

                                table.AppendChild(tableRow);
                                i++;
                            }
                            device.AppendChild(table);
                        }
                        else if (item.Type == "DefinedTable")
                        {

                            var tableRoot = xmlDoc.CreateElement("TABLE");
                            var definedTables = DefinedTableDBHelper.GetAllDefinedTables(item.RefrenceId).ToList();
                            tableRoot.SetAttribute("TID", item.ParamterId.ToString());
                            // XmlConvert.EncodeName escapes characters not allowed in XML names,
                            // for example a space becomes _x0020_, so "Host Table" is written as
                            // "Host_x0020_Table".
                            tableRoot.SetAttribute("NAME", XmlConvert.EncodeName(item.Name));
                            // COL is the number of defined columns for this table, looked up by
                            // the definition's RefrenceId.
                            tableRoot.SetAttribute("COL", definedTables.Count().ToString());
                            // ROW counts distinct RowId values among the matching stored values;
                            // values with RowId 1, 1 and 2 give ROW="2".
                            tableRoot.SetAttribute("ROW", parameters.Where(p => p.ParameterId == item.RefrenceId).Select(x => x.RowId).Distinct().Count().ToString());
                            // Only the host definition table also carries the HOST, TMSSW and
                            // TMSCONF attributes from the static terminal settings.
                            if (item.Name == ConfigParametersEnum.HostDefinitionTable.ToString())
                            {
                                tableRoot.SetAttribute("HOST", TerminalConfStaticParams.HOST_URI);
                                tableRoot.SetAttribute("TMSSW", TerminalConfStaticParams.TMSSW);
                                tableRoot.SetAttribute("TMSCONF", TerminalConfStaticParams.TMSCONF);
                            }
                            ////Create Table Colums
                            foreach (var col in definedTables)
                            {
                                var tableCol = xmlDoc.CreateElement("COLUMN");
                                tableCol.SetAttribute("NAME", col.Name);
                                tableCol.SetAttribute("COLNUM", col.ColId.ToString());
                                tableRoot.AppendChild(tableCol);
                            }

                            //create Table Rows and cells values .
                            foreach (var row in parameters.Where(p => p.ParameterId == item.RefrenceId).GroupBy(x => x.RowId))
                            {
                                if (row.FirstOrDefault().RowId != null || row.FirstOrDefault().RowId != 0)
                                {
                                    var tableRow = xmlDoc.CreateElement("ROW");
                                    tableRow.SetAttribute("ID", row.FirstOrDefault().RowId.ToString());


                                    foreach (var cell in definedTables)
                                    {
                                        var tableCell = xmlDoc.CreateElement("COL");
                                        // Cells follow the order of the defined columns, and
                                        // ColId.Value throws if a defined column has no ColId.
                                        tableCell.SetAttribute("ID", cell.ColId.Value.ToString());
                                        // A column with no stored value in this row still gets an
                                        // empty COL, so every row has one cell per defined column.
                                        if (row.FirstOrDefault(x => x.ColoumnId == cell.ColId) != null)
                                            tableCell.InnerText = row.First(x => x.ColoumnId == cell.ColId).ParamterValue;
                                        else
                                            tableCell.InnerText = "";
                                        tableRow.AppendChild(tableCell);
                                    }

                                    tableRoot.AppendChild(tableRow);
                                }
                            }
                            device.AppendChild(tableRoot);
                        }
                        else if (item.Type == ConfigParameterTypeEnum.table.ToString())
                        {
                            var files = parameters.Where(p => p.ParameterId == item.RefrenceId);
                            var tableRoot = xmlDoc.CreateElement("TABLE");
                            tableRoot.SetAttribute("TID", item.ParamterId.ToString());
                            tableRoot.SetAttribute("NAME", XmlConvert.EncodeName(item.Name));
                            tableRoot.SetAttribute("COL", "1");
                            // ROW counts the stored values for this definition, and each value
                            // becomes its own row.
                            tableRoot.SetAttribute("ROW", files.Count().ToString());
                            var tableCol = xmlDoc.CreateElement("COLUMN");
                            tableCol.SetAttribute("NAME", "Node");
                            tableCol.SetAttribute("COLNUM", "0");
                            tableRoot.AppendChild(tableCol);
                            int i = 0;

                            foreach (var val in files)
                            {
                                var tableRow = xmlDoc.CreateElement("ROW");
                                tableRow.SetAttribute("ID", i.ToString());
                                var tableCell = xmlDoc.CreateElement("COL");
                                tableCell.SetAttribute("ID", "0");

                                // Null or whitespace-only values are written as an empty cell.
                                if (!String.IsNullOrWhiteSpace(val.ParamterValue))
                                    tableCell.InnerText = val.ParamterValue;
                                else
                                    tableCell.InnerText = "";

                                tableRow.AppendChild(tableCell);

                                // After cell 0, each row carries two more empty cells with IDs 1
                                // and 2.
                                tableCell = xmlDoc.CreateElement("COL");
                                tableCell.SetAttribute("ID", "1");
                                tableRow.AppendChild(tableCell);
                                tableCell = xmlDoc.CreateElement("COL");
                                tableCell.SetAttribute("ID", "2");
                                tableRow.AppendChild(tableCell);
                                tableRoot.AppendChild(tableRow);
                                i++;

                            }
                            device.AppendChild(tableRoot);
                        }
                    }
                    else
                    {
                        // A definition without a ParamterId gets no SD element.
                        if (item.ParamterId != null)
                        {
                            var parameter = xmlDoc.CreateElement("SD");
                            parameter.SetAttribute("PID", item.ParamterId.ToString());
                            parameter.SetAttribute("PName", XmlConvert.EncodeName(item.Name.Trim(' ')));
                            // First throws InvalidOperationException when no stored value matches
                            // this definition's RefrenceId, which stops the whole export.
                            parameter.InnerText = parameters.First(p => p.ParameterId == item.RefrenceId).ParamterValue;

                            // Boolean text is turned into digits whatever its case, so "False"
                            // becomes "0" and "TRUE" becomes "1"; any other text is kept as it is.
                            if (parameter != null && !string.IsNullOrEmpty(parameter.InnerText) && parameter.InnerText.ToLower().Equals("false"))
                            {
                                parameter.InnerText = "0";
                            }

                            if (parameter != null && !string.IsNullOrEmpty(parameter.InnerText) && parameter.InnerText.ToLower().Equals("true"))
                            {
                                parameter.InnerText = "1";
                            }

                            root.AppendChild(parameter);
                        }
                    }
                }
                // Terminal Params 
                var parameter2 = xmlDoc.CreateElement("SD");
                parameter2.SetAttribute("PID", TerminalConfStaticParams.EMVCardAcceptorTerminalID);
                parameter2.InnerText = terminalId;
                root.AppendChild(parameter2);
                parameter2 = xmlDoc.CreateElement("SD");
                parameter2.SetAttribute("PID", TerminalConfStaticParams.EMVCardAcceptorMerchantID);
                parameter2.InnerText = merchantId;
                root.AppendChild(parameter2);
                parameter2 = xmlDoc.CreateElement("SD");
                parameter2.SetAttribute("PID", TerminalConfStaticParams.TerminalID);
                parameter2.InnerText = terminalId;
                root.AppendChild(parameter2);
            }
            // InnerXml returns the markup without an XML declaration.
            var result = xmlDoc.InnerXml;
            return result;
        }
    }
}
