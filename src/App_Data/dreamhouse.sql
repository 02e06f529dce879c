CREATE TABLE country (country_id INTEGER PRIMARY KEY, countryname TEXT);
CREATE TABLE state (state_id INTEGER PRIMARY KEY, statename TEXT, country_id INTEGER REFERENCES country);
CREATE TABLE city (city_id INTEGER PRIMARY KEY, cityname TEXT, state_id INTEGER REFERENCES state);
CREATE TABLE users (userid INTEGER PRIMARY KEY, username TEXT UNIQUE, password TEXT, firstname TEXT, lastname TEXT, gender TEXT, dob DATETIME, address TEXT,
    countryname TEXT, statename TEXT, cityname TEXT, pincode DOUBLE, mobile DOUBLE, email TEXT, profile_image TEXT);
INSERT INTO country VALUES (1, 'India'), (2, 'USA');
INSERT INTO state VALUES (1, 'Gujarat', 1), (2, 'Maharashtra', 1), (3, 'Texas', 2), (4, 'California', 2);
INSERT INTO city VALUES (1, 'Surat', 1), (2, 'Ahmedabad', 1), (3, 'Mumbai', 2), (4, 'Pune', 2), (5, 'Houston', 3), (6, 'Dallas', 3), (7, 'Los Angeles', 4), (8, 'San Diego', 4);
INSERT INTO users VALUES (1, 'buyer', 'buyer', 'Ravi', 'Patel', 'Male', '1990-05-14', '12 Ring Road', 'India', 'Gujarat', 'Surat', 395001, 9876543210, 'ravi@example.com', '../images/user/default.png');
