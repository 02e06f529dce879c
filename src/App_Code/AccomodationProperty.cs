/*
 * Reads and writes user, country, state and city rows in a SQLite database through one helper,
 * Query. Query opens a connection from the DreamHouse connection string, binds positional
 * parameters and fills a DataTable. The profile, login and password methods read their values from
 * the fields of an AccomodationProperty passed in, so callers must set those fields first.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

public class AccomodationProperty
{
    public short userid;
    public string username, password, firstname, lastname, gender, address, countryname, statename, cityname, email, profile_image;
    public DateTime dob;
    public double pincode, mobile;

    private DataTable Query(string sql, params object[] values)
    {
        using (SqliteConnection con = new SqliteConnection(ConfigurationManager.ConnectionStrings["DreamHouse"].ConnectionString))
        {
            SqliteCommand cmd = new SqliteCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            DataTable dt = new DataTable();
            new SqliteDataAdapter(cmd).Fill(dt);
            return dt;
        }
    }

    public DataTable GetUserProfile(short userid)
    {
        return Query("SELECT * FROM users WHERE userid = @p0", userid);
    }

    public DataTable GetCountries()
    {
        return Query("SELECT * FROM country");
    }

    public DataTable GetStateByCountry(string countryname)
    {
        return Query("SELECT state.* FROM state NATURAL JOIN country WHERE countryname = @p0", countryname);
    }

    public DataTable GetCitiesbyState(string statename)
    {
        return Query("SELECT city.* FROM city NATURAL JOIN state WHERE statename = @p0", statename);
    }

    public void UpdateUserProfile(AccomodationProperty AP)
    {
        // Runs through Query like the reads do. The returned table is thrown away, so nothing
        // reports how many rows changed.
        Query("UPDATE users SET firstname = @p0, lastname = @p1, gender = @p2, dob = @p3, address = @p4, countryname = @p5, statename = @p6, cityname = @p7, pincode = @p8, mobile = @p9, email = @p10, profile_image = @p11 WHERE userid = @p12",
            AP.firstname, AP.lastname, AP.gender, AP.dob, AP.address, AP.countryname, AP.statename, AP.cityname, AP.pincode, AP.mobile, AP.email, AP.profile_image, AP.userid);
    }

    public DataTable UserLoginData(AccomodationProperty AP)
    {
        return Query("SELECT * FROM users WHERE username = @p0 AND password = @p1", AP.username, AP.password);
    }

    public void ChangePasswordUser(AccomodationProperty AP)
    {
        Query("UPDATE users SET password = @p0 WHERE username = @p1", AP.password, AP.username);
    }
}
