-- Database "school" (connection string constr): the school-management MVC program.
-- Tables, and the stored procedures as functions of the same name whose parameters are the
-- callers' names without '@' (a function returning an integer reports rows affected).

-- Groups, users, menus -------------------------------------------------------------------------

create table tbl_group (
    id serial primary key,
    ref_id text generated always as ('GROUP' || id) stored unique,
    name text not null,
    flag boolean not null default true,
    cdate timestamp default localtimestamp,
    udate timestamp
);

create table tbl_User_detail (
    id serial primary key,
    ref_id text generated always as ('USER' || id) stored unique,
    username text not null unique,
    password text not null,
    group_id text references tbl_group (ref_id),
    email text,
    flag boolean not null default true,
    cdate timestamp default localtimestamp,
    udate timestamp
);

create table tbl_Menu (
    MenuID serial primary key,
    MenuTitle text not null,
    MenuCategory text not null default '',
    IsActive boolean not null default true
);

create table tbl_MenuPermission (
    MPID serial primary key,
    GroupID text references tbl_group (ref_id) on delete cascade,
    MenuID int references tbl_Menu (MenuID),
    AddP boolean default true,
    UpdateP boolean default true,
    DeleteP boolean default true,
    ListP boolean default true,
    IsActive boolean default true
);

create function user_login(username text, password text)
returns table (ref_id text, group_id text, flag boolean) language sql as $$
    select u.ref_id, u.group_id, u.flag from tbl_User_detail u
    where u.username = user_login.username and u.password = user_login.password
$$;

create function sp_select_GroupName(RefID text) returns table (name text) language sql as $$
    select g.name from tbl_group g where g.ref_id = RefID
$$;

create function sp_select_GetAllMenuList()
returns table (MenuID int, MenuTitle text, MenuCategory text, IsActive boolean) language sql as $$
    select m.MenuID, m.MenuTitle, m.MenuCategory, m.IsActive from tbl_Menu m where m.IsActive order by m.MenuID
$$;

create function sp_select_GetPermittedMenus(GID text) returns table (MenuTitle text) language sql as $$
    select m.MenuTitle from tbl_MenuPermission p join tbl_Menu m on m.MenuID = p.MenuID
    where p.GroupID = GID and p.IsActive and m.IsActive order by m.MenuID
$$;

create function sp_select_GetPermittedMenusCategory(GID text) returns table (MenuCategory text) language sql as $$
    select m.MenuCategory from tbl_MenuPermission p join tbl_Menu m on m.MenuID = p.MenuID
    where p.GroupID = GID and p.IsActive and m.IsActive order by m.MenuID
$$;

create function sp_change_password(username text, oldpassword text, password text) returns int language sql as $$
    with u as (update tbl_User_detail t set password = sp_change_password.password, udate = localtimestamp
               where t.username = sp_change_password.username and t.password = oldpassword returning 1)
    select count(*)::int from u
$$;

create function sp_insert_group(name text, flag boolean) returns int language sql as $$
    with g as (insert into tbl_group (name, flag) values (sp_insert_group.name, sp_insert_group.flag) returning 1)
    select count(*)::int from g
$$;

create function sp_selectall_group()
returns table (id int, ref_id text, name text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select g.id, g.ref_id, g.name, g.flag, g.cdate, g.udate from tbl_group g order by g.id
$$;

create function sp_update_group(ref_id text, name text, flag boolean) returns int language sql as $$
    with g as (update tbl_group t set name = sp_update_group.name, flag = sp_update_group.flag, udate = localtimestamp
               where t.ref_id = sp_update_group.ref_id returning 1)
    select count(*)::int from g
$$;

create function sp_delete_group(ref_id text) returns int language sql as $$
    with g as (delete from tbl_group t where t.ref_id = sp_delete_group.ref_id returning 1)
    select count(*)::int from g
$$;

create function sp_insert_user(group_id text, username text, password text, email text = null, flag boolean = true)
returns int language sql as $$
    with u as (insert into tbl_User_detail (group_id, username, password, email, flag)
               values (sp_insert_user.group_id, sp_insert_user.username, sp_insert_user.password, sp_insert_user.email, sp_insert_user.flag) returning 1)
    select count(*)::int from u
$$;

create function sp_selectall_user()
returns table (id int, ref_id text, group_id text, username text, email text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select u.id, u.ref_id, u.group_id, u.username, u.email, u.flag, u.cdate, u.udate from tbl_User_detail u order by u.id
$$;

create function sp_selectone_user(ref_id text)
returns table (id int, ref_id text, group_id text, username text, password text, email text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select u.id, u.ref_id, u.group_id, u.username, u.password, u.email, u.flag, u.cdate, u.udate from tbl_User_detail u
    where u.ref_id = sp_selectone_user.ref_id
$$;

create function sp_update_user(ref_id text, group_id text, username text, password text, email text = null, flag boolean = true)
returns int language sql as $$
    with u as (update tbl_User_detail t set group_id = sp_update_user.group_id, username = sp_update_user.username,
                   password = sp_update_user.password, email = sp_update_user.email, flag = sp_update_user.flag, udate = localtimestamp
               where t.ref_id = sp_update_user.ref_id returning 1)
    select count(*)::int from u
$$;

create function sp_delete_user(ref_id text) returns int language sql as $$
    with u as (delete from tbl_User_detail t where t.ref_id = sp_delete_user.ref_id returning 1)
    select count(*)::int from u
$$;

-- Standards and classes ----------------------------------------------------------------------

create table tbl_standard (
    Id serial primary key,
    ref_id text generated always as ('STANDARD' || Id) stored unique,
    name text not null,
    flag boolean not null default true,
    cdate timestamp default localtimestamp,
    udate timestamp
);

create table Class (
    Id serial primary key,
    ref_id text generated always as ('CLASS' || Id) stored unique,
    standard_id text references tbl_standard (ref_id),
    name text not null,
    flag boolean not null default true,
    cdate timestamp default localtimestamp,
    udate timestamp
);

create function sp_selectall_standard()
returns table (Id int, ref_id text, name text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select s.Id, s.ref_id, s.name, s.flag, s.cdate, s.udate from tbl_standard s order by s.Id
$$;

create function sp_insert_class(standard_id text, name text, flag boolean = true) returns int language sql as $$
    with c as (insert into Class (standard_id, name, flag)
               values (sp_insert_class.standard_id, sp_insert_class.name, sp_insert_class.flag) returning 1)
    select count(*)::int from c
$$;

create function sp_selectall_class()
returns table (Id int, ref_id text, standard_id text, name text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select c.Id, c.ref_id, c.standard_id, c.name, c.flag, c.cdate, c.udate from Class c order by c.Id
$$;

create function sp_select_distinct_class() returns table (name text) language sql as $$
    select distinct c.name from Class c order by c.name
$$;

create function sp_select_Class_by_standard_id(standard_id text)
returns table (Id int, ref_id text, standard_id text, name text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select c.Id, c.ref_id, c.standard_id, c.name, c.flag, c.cdate, c.udate from Class c
    where c.standard_id = sp_select_Class_by_standard_id.standard_id order by c.Id
$$;

create function sp_selectone_class(ref_id text)
returns table (Id int, ref_id text, standard_id text, name text, flag boolean, cdate timestamp, udate timestamp) language sql as $$
    select c.Id, c.ref_id, c.standard_id, c.name, c.flag, c.cdate, c.udate from Class c where c.ref_id = sp_selectone_class.ref_id
$$;

create function sp_update_Class(ref_id text, standard_id text, name text, flag boolean = true) returns int language sql as $$
    with c as (update Class t set standard_id = sp_update_Class.standard_id, name = sp_update_Class.name,
                   flag = sp_update_Class.flag, udate = localtimestamp
               where t.ref_id = sp_update_Class.ref_id returning 1)
    select count(*)::int from c
$$;

create function sp_delete_class(ref_id text) returns int language sql as $$
    with c as (delete from Class t where t.ref_id = sp_delete_class.ref_id returning 1)
    select count(*)::int from c
$$;

-- Seed: the standards (no page adds them).
insert into tbl_standard (name) values ('1st'), ('2nd'), ('3rd'), ('4th'), ('5th'), ('6th'), ('7th'), ('8th'), ('9th'), ('10th');

-- Seed: the administrator group (GROUP1 sees every menu) and its first user.
insert into tbl_group (name) values ('Administrator');
insert into tbl_User_detail (username, password, group_id, email) values ('admin', 'Admin@123', 'GROUP1', 'admin@school.local');
insert into tbl_Menu (MenuTitle, MenuCategory) values
    ('Groups', 'Accounts'), ('Users', 'Accounts'), ('Change Password', 'Accounts'), ('Uniqueness Check', 'Accounts'),
    ('Classes', 'Masters');
