/*
 * Reads and writes name/value settings in the WebParams table. GetParamValueByName keeps values in
 * the "BLL-Par" cache under "1-" plus the name and calls GetParamValueByNameFromDB on a miss.
 * GetParamValueByNameFromDB itself always queries the database. SetParamValueByName works directly
 * on the table, probing for the name and then updating or inserting. ClearDictionary empties the
 * whole cache.
 */
using MyHRDAL;
using System.Data;

using TelleLia.Caching;

namespace TelleLia.Pub
{
    public class WebParams
    {
        public static void ClearDictionary()
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-Par");
            cacher.Clear();
        }

        public static string GetParamValueByName(string paramName)
        {
            var cacher = CacheFactory.GetCacheManager().GetCache("BLL-Par");
            return cacher.Get("1-" + paramName, () => { 
                return GetParamValueByNameFromDB(paramName);
            });
        }

        public static string GetParamValueByNameFromDB(string paramName)
        {
            THRDAL access = new THRDAL();
            THRCommand cmd = new THRCommand("Select ParamValue From WebParams Where ParamName=@ParamName");
            cmd.Parameters.Add("@ParamName", SqlDbType.VarChar, 40).Value = paramName;
            object o = access.ExecuteScalar(cmd);
            // A null scalar is turned into an empty string, so a missing parameter and an empty
            // value look the same to callers.
            if (o != null)
                return o.ToString();
            return string.Empty;            
        }
        
        public static bool SetParamValueByName(string ParamName, string ParamValue)
        {
            bool r;
            THRDAL TDU = new THRDAL();
            try
            {
                THRCommand cmd = new THRCommand("select 1 from WebParams where ParamName=@PName");
                cmd.Parameters.Add("@PName", SqlDbType.VarChar, 20).Value = ParamName;

                object o = TDU.ExecuteScalar(cmd);
                // A non-null, non-empty probe result means the name already exists, so its value
                // is updated; otherwise a new row is inserted with the same parameters.
                if (o != null && o.ToString() != "")
                {
                    cmd = new THRCommand("update WebParams set ParamValue=@PValue where ParamName =@PName");
                    cmd.Parameters.Add("@PName", SqlDbType.VarChar, 20).Value = ParamName;
                    cmd.Parameters.Add("@PValue", SqlDbType.VarChar, 255).Value = ParamValue;
                    r = TDU.ExecuteNonQuery(cmd);
                }
                else
                {
                    cmd = new THRCommand("insert into WebParams(ParamName,ParamValue) values (@PName,@PValue)");
                    cmd.Parameters.Add("@PName", SqlDbType.VarChar, 20).Value = ParamName;
                    cmd.Parameters.Add("@PValue", SqlDbType.VarChar, 255).Value = ParamValue;
                    r = TDU.ExecuteNonQuery(cmd);
                }
            }
            catch
            {
                // Any exception from the probe, update or insert is swallowed and reported as
                // false.
                r = false;
            }
            return r;
        }
    }
    }
