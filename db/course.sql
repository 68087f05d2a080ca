-- Database "course" (appSettings dsn): the course-management WebForms program (namespace sms).
-- Tables as the pages' SQL names them, the procedures as functions, and the first administrator.

create table users (
    User_id varchar(50) primary key,
    User_password varchar(50),
    User_power int not null          -- 0 student, 1 administrator
);

create table tabclas (
    Cid varchar(50) primary key,
    Cname varchar(50),
    Cdep varchar(50),
    Ccol varchar(50)
);

create table tabstu (
    Sid varchar(50) primary key,
    Sname varchar(50),
    Ssex varchar(10),
    Snati varchar(10),
    Sbir varchar(50),
    Stime varchar(50),
    Sclaid varchar(50),
    Saddr varchar(50),
    Selse varchar(50)
);

create table tabtea (
    Tid varchar(50) primary key,
    Tname varchar(50),
    Tcol varchar(50)
);

create table tabcour (
    Crid varchar(50) primary key,
    Crname varchar(50),
    Crper int,
    Crcre int,
    Crkind varchar(50),
    Crelse varchar(50)
);

-- A teacher teaching a course in a term.
create table tabtea_cour (
    TCid int primary key,
    Tid varchar(50),
    Crid varchar(50),
    Cryear varchar(50)
);

-- A student's enrolment in a course, and the score.
create table tabstu_cour (
    SCID serial primary key,
    Sid varchar(50),
    Crid varchar(50),
    Cryear varchar(50),
    Score int,
    unique (Sid, Crid)
);

create function addclas(cid text, cdep text, ccol text, cname text) returns int language sql as $$
    insert into tabclas (Cid, Cdep, Ccol, Cname) values ($1, $2, $3, $4) returning 1
$$;

create function addcour(Crid text, Crname text, Crper int, Crcre int, Crkind text, Crelse text) returns int language sql as $$
    insert into tabcour (Crid, Crname, Crper, Crcre, Crkind, Crelse) values ($1, $2, $3, $4, $5, $6) returning 1
$$;

create function addstu(sid text, sname text, ssex text, snati text, sbir text, stime text, sclaid text, saddr text, selse text)
returns int language sql as $$
    insert into tabstu (Sid, Sname, Ssex, Snati, Sbir, Stime, Sclaid, Saddr, Selse) values ($1, $2, $3, $4, $5, $6, $7, $8, $9) returning 1
$$;

create function addtea(tid text, tname text, tcol text) returns int language sql as $$
    insert into tabtea (Tid, Tname, Tcol) values ($1, $2, $3) returning 1
$$;

create function selstu(sid text) returns setof tabstu language sql as $$
    select * from tabstu where Sid = $1
$$;

create function seltcid(t_c_id int) returns setof tabtea_cour language sql as $$
    select * from tabtea_cour where TCid = $1
$$;

create function insert_manager(user_id text, user_password text, user_power int) returns int language sql as $$
    insert into users (User_id, User_password, User_power) values ($1, $2, $3) returning 1
$$;

-- Seed: the first administrator.
insert into users (User_id, User_password, User_power) values ('admin', 'Admin@123', 1);
