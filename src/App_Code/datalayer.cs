/*
 * Handles database access for user registration. A datalayer object holds the form's values in
 * public fields and is passed to these methods, which read the fields of that argument rather than
 * of the instance they are called on. state_bind and city_bind load the list that depends on the
 * chosen country or state, and Insertdata stores one user row. The state, city and insert queries
 * all use the instance's single connection, built from the "cn" app setting. fill turns any
 * command into a DataSet.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

public class datalayer
{
    /// <summary>
    /// Insertdata reads the fourteen string fields, state_bind reads cnt_id and city_bind reads
    /// stateid.
    /// </summary>
    public string Username, password, sel_qe, sel_ans, firstname, middlename, last_name, birth_date, gender, mobileno, country, state1, city, email_id;
    public int cnt_id, stateid;

    /// <summary>
    /// One connection belongs to each datalayer object, and the "cn" setting is read when the
    /// object is constructed.
    /// </summary>
    SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["cn"]);

    public DataSet state_bind(datalayer d)
    {
        SqlCommand cmd = new SqlCommand("select state_id,state_name from state where country_id=@country_id", con);
        cmd.Parameters.AddWithValue("@country_id", d.cnt_id);
        return fill(cmd);
    }

    public DataSet city_bind(datalayer d)
    {
        SqlCommand cmd = new SqlCommand("select city_id,city_name from city where state_id=@state_id", con);
        cmd.Parameters.AddWithValue("@state_id", d.stateid);
        return fill(cmd);
    }

    /// <summary>
    /// This is static so logiclayer can call it with its own connection. SqlDataAdapter.Fill opens
    /// a closed connection and closes it again, so callers don't open it first. The rows land in
    /// the DataSet's first table.
    /// </summary>
    public static DataSet fill(SqlCommand cmd)
    {
        DataSet ds = new DataSet();
        new SqlDataAdapter(cmd).Fill(ds);
        return ds;
    }

    public void Insertdata(datalayer d)
    {
        // The insert names no columns, so the fourteen values must match the count and order of
        // Usertbl's columns exactly. Reordering the parameters silently stores values in the wrong
        // columns.
        SqlCommand cmd = new SqlCommand("insert into Usertbl values (@Username,@password,@sel_qe,@sel_ans,@firstname,@middlename,@last_name,@birth_date,@gender,@mobileno,@country,@state1,@city,@email_id)", con);
        cmd.Parameters.AddWithValue("@Username", d.Username);
        cmd.Parameters.AddWithValue("@password", d.password);
        cmd.Parameters.AddWithValue("@sel_qe", d.sel_qe);
        cmd.Parameters.AddWithValue("@sel_ans", d.sel_ans);
        cmd.Parameters.AddWithValue("@firstname", d.firstname);
        cmd.Parameters.AddWithValue("@middlename", d.middlename);
        cmd.Parameters.AddWithValue("@last_name", d.last_name);
        cmd.Parameters.AddWithValue("@birth_date", d.birth_date);
        cmd.Parameters.AddWithValue("@gender", d.gender);
        cmd.Parameters.AddWithValue("@mobileno", d.mobileno);
        cmd.Parameters.AddWithValue("@country", d.country);
        cmd.Parameters.AddWithValue("@state1", d.state1);
        cmd.Parameters.AddWithValue("@city", d.city);
        cmd.Parameters.AddWithValue("@email_id", d.email_id);
        // Unlike fill, ExecuteNonQuery needs an open connection. The finally block closes it even
        // when the insert throws, so the shared connection is not left open for the next call.
        con.Open();
        try
        {
            cmd.ExecuteNonQuery();
        }
        finally
        {
            con.Close();
        }
    }
}
