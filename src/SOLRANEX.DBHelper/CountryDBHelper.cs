/*
 * Looks up countries through one select procedure, solranex_CountrySelect, called two ways: by id
 * or ISO code for a single country, or with @Id 0 and a null ISO to read a list.
 */
using SOLRANEX.Data;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;


namespace SOLRANEX.DBHelper
{
    public class CountryDBHelper
    {
     /// <summary>
     /// Get Countries
     /// </summary>
     /// <param name="id">The Id.</param>
     /// <returns>Common.DbPropertyLayer.Country</returns>
       public static Country GetCountry(long? id, string iso = null)
        {
             // Both filters are always sent, even when null; GetCountry(null, code) leaves the id
             // empty and filters only by the code's value.
             var p = new DynamicParameters();
            
            p.Add("@Id", id);
            p.Add("@ISO", iso);
            
            var retrievedResult = DataAccessDapper.SelectSingleObject<Country>
                                                                        (true
                                                                        , Procedures.solranex_CountrySelect.ToString()
                                                                        , p);

            return retrievedResult;
        }
        
          /// <summary>
     /// Get Countries
     /// </summary>
    public static List<Country> GetCountry()
        {
           // The cast gives the null a string type, since var cannot infer a type from a bare
           // null.
           var ISO = (string) null;

            var p = new DynamicParameters();
            
            // Unlike the single lookup, this sends 0 rather than null for @Id, and reads every
            // returned row.
            p.Add("@Id", 0);
            p.Add("@ISO", ISO);
            
            var retrievedResult = DataAccessDapper.SelectList<Country>
                                                                        (true
                                                                        , Procedures.solranex_CountrySelect.ToString()
                                                                        , p);

            return retrievedResult;
        }
    }
}
