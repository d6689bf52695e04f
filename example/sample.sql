-- The sample source table of the example (three rows, one with NULL JSON columns) and its empty destination table.
DROP DATABASE IF EXISTS migrate_sample;
CREATE DATABASE migrate_sample;
USE migrate_sample;

CREATE TABLE literature (
    id INT PRIMARY KEY AUTO_INCREMENT,
    gui VARCHAR(40),
    title VARCHAR(400),
    author_json JSON,
    db_json JSON,
    dissertation_json JSON,
    publish_json JSON
);

INSERT INTO literature (gui, title, author_json, db_json, dissertation_json, publish_json) VALUES
('a1f0', 'Soil bacteria of the Loess Plateau',
 '[{"author":"Li Lei","organ":"Northwest A&F University"},{"author":"Han Mei","organ":"Lanzhou University"}]',
 '[{"db_name":"HCA","category":"A006"},{"db_name":"HCD","category":"D044"}]',
 '{"degree":"PhD","tutor":"Wang Wu","school":[{"school_name":"Northwest A&F University","department":"College of Life Sciences"}]}',
 '{"publisher_name":"Science Press","year":2019}'),
('b2e1', 'Grain storage in the Song dynasty',
 '[{"author":"Zhao Min","organ":"Nanjing University"}]',
 '[{"db_name":"HCF","category":"F097"}]',
 '{"degree":"Master","school":[{"school_name":"Nanjing University"},{"school_name":"Fudan University"}]}',
 '{"publisher_name":"Zhonghua Book Company","year":2021}'),
('c3d2', 'Untitled field notes', NULL, NULL, NULL, NULL);

CREATE TABLE vogue (
    id INT PRIMARY KEY AUTO_INCREMENT,
    title VARCHAR(40),
    creator VARCHAR(400),
    school VARCHAR(200),
    db_names VARCHAR(200),
    citation VARCHAR(400),
    imported VARCHAR(10),
    source VARCHAR(40)
);
