CREATE TABLE Usertbl (Username nvarchar(50) PRIMARY KEY, password nvarchar(50), sel_qe nvarchar(200), sel_ans nvarchar(100), firstname nvarchar(50), middlename nvarchar(50), last_name nvarchar(50), birth_date nvarchar(20), gender nvarchar(10), mobileno nvarchar(20), country nvarchar(50), state1 nvarchar(50), city nvarchar(50), email_id nvarchar(100));
CREATE TABLE country (country_id int PRIMARY KEY, cnt_name nvarchar(50));
CREATE TABLE state (state_id int PRIMARY KEY, state_name nvarchar(50), country_id int);
CREATE TABLE city (city_id int PRIMARY KEY, city_name nvarchar(50), state_id int);
CREATE TABLE prn_detail (prno nvarchar(20) PRIMARY KEY, passenger nvarchar(50), train nvarchar(50), from_station nvarchar(50), to_station nvarchar(50), journey_date nvarchar(20), fare nvarchar(20));
INSERT INTO country VALUES (1, 'India'),
  (2, 'Nepal');
INSERT INTO state VALUES (1, 'Gujarat', 1),
  (2, 'Maharashtra', 1),
  (3, 'Bagmati', 2),
  (4, 'Gandaki', 2);
INSERT INTO city VALUES (1, 'Ahmedabad', 1),
  (2, 'Surat', 1),
  (3, 'Mumbai', 2),
  (4, 'Pune', 2),
  (5, 'Kathmandu', 3),
  (6, 'Lalitpur', 3),
  (7, 'Pokhara', 4),
  (8, 'Gorkha', 4);
INSERT INTO prn_detail VALUES ('4521367890', 'Ravi Patel', '12901 Gujarat Mail', 'Ahmedabad', 'Mumbai Central', '2026-12-24', '545');
