/*
 * Loads every country's id and name through datalayer.fill, using a new connection from the same
 * "cn" setting.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

public class logiclayer
{
    public DataSet country_bind(logiclayer l)
    {
        SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["cn"]);
        return datalayer.fill(new SqlCommand("select country_id,cnt_name from country", con));
    }
}
