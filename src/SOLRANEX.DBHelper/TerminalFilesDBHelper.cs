/*
 * Loads and saves terminal files, including their binary content, through stored procedures. Three
 * GetTerminalFile overloads each call a different select procedure and return one TerminalFile.
 * One looks up by ID alone, one by ID with config, node and template, and one by profile and file
 * name. SaveTerminalFile sends a positive ID to the update procedure and anything else to insert,
 * and converts the returned scalar to a long. Both save wrappers pass FileContent as binary, and
 * ConvertFileContentToByteArray reads the content column from a raw data record.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Data;

namespace SOLRANEX.DBHelper
{
    public class TerminalFilesDBHelper
    {
        /// <summary>
        /// Parameter names for the save wrappers. FileContent also serves as the column name once
        /// its @ is removed.
        /// </summary>
        static string ID = "@ID";
        static string FileName = "@FileName";
        static string FileContent = "@FileContent";
        static string UploadDate = "@UploadDate";
        static string ISTerminalSpecific = "@ISTerminalSpecific";
        static string TerminalFileCategoryId = "@TerminalFileCategoryId";



        public static TerminalFile GetTerminalFile(long id)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@ID", id);

            TerminalFile result = DataAccessDapper.SelectSingleObject<TerminalFile>(true, Procedures.solranex_TerminalFilesSelect.ToString(), parameters);

            return result;
        }

        /// <summary>
        /// nodeId and templateId may be null and are passed as null, while configId always carries
        /// a value.
        /// </summary>
        public static TerminalFile GetTerminalFile(long id, long configId, long? nodeId, long? templateId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@ID", id);
            parameters.Add("@NodeId", nodeId);
            parameters.Add("@ConfigId", configId);
            parameters.Add("@TemplateId", templateId);
            TerminalFile result = DataAccessDapper.SelectSingleObject<TerminalFile>(true, Procedures.solranex_TerminalFilesSelectByNode.ToString(), parameters);

            return result;
        }
        /// <summary>
        /// Looks a file up by profile and file name instead of by ID, through the procedure named
        /// for checking that such a file exists.
        /// </summary>
        public static TerminalFile GetTerminalFile(int profileId, string fileName)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@ProfileId", profileId);
            parameters.Add("@FileName", fileName);
            TerminalFile result = DataAccessDapper.SelectSingleObject<TerminalFile>(true, Procedures.solranex_TerminalFilesCheckExists.ToString(), parameters);

            return result;
        }

        private static byte[] ConvertFileContentToByteArray(IDataRecord dataRecord)
        {
            // Remove(0, 1) drops the leading @, so "@FileContent" becomes the column name
            // "FileContent". GetOrdinal throws IndexOutOfRangeException if the record has no such
            // column.
            object obj = dataRecord.GetValue(dataRecord.GetOrdinal(FileContent.Remove(0, 1)));
            // A NULL column comes back as DBNull.Value and maps to null, and any other value is
            // cast directly to byte[].
            if (obj != DBNull.Value)
                return (byte[])obj;
            else
                return null;
        }

        public static long SaveTerminalFile(TerminalFile entity)
        {
            // Returned as -1 when entity is null.
            long id = -1;
            if (entity != null)
            {
                // A positive ID means update, and 0 or less means insert; a new file with ID 0
                // goes through WrapeObjectInsert.
                if (entity.ID > 0)
                {
                    var wrapper = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalFilesUpdate.ToString(), wrapper);

                    id = Convert.ToInt64(result);
                }
                else
                {
                    var wrapper = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TerminalFilesInsert.ToString(), wrapper);
                    id = Convert.ToInt64(result);
                }

            }
            return id;
        }

        private static DynamicParameters WrapeObjectUpdate(TerminalFile objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add(ID, objectModel.ID);
            parameters.Add(FileName, objectModel.FileName);

            // Typed explicitly as DbType.Binary with size -1, which ADO.NET treats as a max-length
            // binary parameter.
            parameters.Add(FileContent, objectModel.FileContent, DbType.Binary, ParameterDirection.Input, -1);

            parameters.Add(UploadDate, objectModel.UploadDate);
            // The parameter name uses the spelling ISTerminalSpecific, while the property it reads
            // is IsTerminalSpecific.
            parameters.Add(ISTerminalSpecific, objectModel.IsTerminalSpecific);
            parameters.Add(TerminalFileCategoryId, objectModel.TerminalFileCategoryId);
            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(TerminalFile objectModel)
        {

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(FileName, objectModel.FileName);

            parameters.Add(FileContent, objectModel.FileContent, DbType.Binary, ParameterDirection.Input, -1);

            parameters.Add(UploadDate, objectModel.UploadDate);
            parameters.Add(ISTerminalSpecific, objectModel.IsTerminalSpecific);
            parameters.Add(TerminalFileCategoryId, objectModel.TerminalFileCategoryId);

            return parameters;
        }
    }
}
