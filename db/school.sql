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

-- States and cities --------------------------------------------------------------------------

create table tbl_state (
    State_Id serial primary key,
    State_Name text not null
);

create table tbl_city (
    city_Id serial primary key,
    State_Id int references tbl_state (State_Id),
    city_Name text not null
);

create function sp_selectall_state() returns table (State_Id int, State_Name text) language sql as $$
    select s.State_Id, s.State_Name from tbl_state s order by s.State_Name
$$;

create function sp_get_all_city() returns table (city_Id int, State_Id int, city_Name text) language sql as $$
    select c.city_Id, c.State_Id, c.city_Name from tbl_city c order by c.city_Name
$$;

create function sp_select_City_by_state_id(state_id text) returns table (city_Id int, State_Id int, city_Name text) language sql as $$
    select c.city_Id, c.State_Id, c.city_Name from tbl_city c where c.State_Id::text = $1 order by c.city_Name
$$;

insert into tbl_state (State_Name) values ('Gujarat'), ('Maharashtra'), ('Rajasthan');
insert into tbl_city (State_Id, city_Name) values
    (1, 'Ahmedabad'), (1, 'Surat'), (1, 'Vadodara'), (2, 'Mumbai'), (2, 'Pune'), (3, 'Jaipur');

-- Admission inquiries and students -----------------------------------------------------------
-- One row per child: inquiry_status 1 = inquiry, 2 = admitted student, 3 = cancelled inquiry.

create table tbl_student_master (
    id serial primary key,
    ref_id text generated always as ('STUDENT' || id) stored unique,
    surname text,
    name text,
    fathername text,
    gender text,
    dob timestamp,
    contact_no bigint,
    email text,
    student_photo text,
    pre_standard text,
    pre_standard_perc text,
    last_marksheet text,
    leaving_certi text,
    inquiry_status int not null default 1,
    religion text,
    caste text,
    address text,
    state int,
    city int,
    nationality text,
    mother_tongue text,
    body_illness text,
    last_school_name text,
    last_passing_year timestamp,
    reason_of_leaving_school text,
    joining_reason text,
    cdate timestamp default localtimestamp,
    udate timestamp,
    standard_id text,
    class_id text,
    roll_no int,
    gr_no int,
    -- what the inquiry recorded of the family before the admission
    parents_name text, parents_relation text, parents_qualification text, parents_profession text, parents_contact_no text,
    guardians_name text, guardians_relation text, guardians_qualificaton text, guardians_profession text, guardians_contact_no text,
    siblings_name text, siblings_school text, siblings_class text, sibling_relation text
);

-- The rows as the pages read them: dates and numbers that the callers convert are never NULL.
create view student_master_rows as
    select s.id, s.ref_id, s.surname, s.name, s.fathername, s.gender, coalesce(s.dob, '1900-01-01') as dob, s.contact_no, s.email,
        s.student_photo, s.pre_standard, s.pre_standard_perc, s.last_marksheet, s.leaving_certi, s.inquiry_status,
        s.religion, s.caste, s.address, s.state, s.city, s.nationality, s.mother_tongue, s.body_illness, s.last_school_name,
        coalesce(s.last_passing_year, '1900-01-01') as last_passing_year, s.reason_of_leaving_school, s.joining_reason,
        s.cdate, s.udate, s.standard_id, s.class_id, coalesce(s.roll_no, 0) as roll_no, coalesce(s.gr_no, 0) as gr_no
    from tbl_student_master s;

create table tbl_parent_detail (
    id serial primary key,
    ref_id text generated always as ('PARENT' || id) stored unique,
    stu_master_id text,
    parent_name text,
    parent_relation text,
    parent_qualification text,
    parent_profession text,
    parent_contact_no bigint
);

create table tbl_guardians_detail (
    id serial primary key,
    ref_id text generated always as ('GUARDIAN' || id) stored unique,
    stu_master_id text,
    guardian_name text,
    guardian_relation text,
    guardian_qualification text,
    guardian_profession text,
    guardian_contact_no bigint
);

create table tbl_sibling_detail (
    id serial primary key,
    ref_id text generated always as ('SIBLING' || id) stored unique,
    stu_master_id text,
    sibling_name text,
    sibling_school text,
    sibling_standard text,
    sibling_relation text
);

create table tbl_student_identity (
    id serial primary key,
    student_id text,
    standard_id text,
    class_id text,
    roll_no int,
    gr_no int,
    status boolean
);

create function sp_insert_admission_inquiry(surname text = null, name text = null, fathername text = null, gender text = null,
    dob timestamp = null, contact_no bigint = null, email text = null, student_photo text = null, standard_id text = null,
    class_id text = null, pre_standard text = null, pre_standard_perc text = null, last_marksheet text = null,
    leaving_certi text = null, inquiry_status int = 1)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_student_master (surname, name, fathername, gender, dob, contact_no, email, student_photo, standard_id, class_id,
        pre_standard, pre_standard_perc, last_marksheet, leaving_certi, inquiry_status)
    values (surname, name, fathername, gender, dob, contact_no, email, student_photo, standard_id, class_id,
        pre_standard, pre_standard_perc, last_marksheet, leaving_certi, inquiry_status);
    get diagnostics n = row_count;
    return n;
end $$;

-- Called with 42 parameters for an inquiry that becomes an admission, and with 28 (no family)
-- when a student's details are edited.
create function sp_update_admission_inquiry1(ref_id text, surname text = null, name text = null, fathername text = null,
    gender text = null, dob timestamp = null, contact_no bigint = null, email text = null, student_photo text = null,
    standard_id text = null, class_id text = null, pre_standard text = null, pre_standard_perc text = null,
    last_marksheet text = null, leaving_certi text = null, inquiry_status int = 2, religion text = null, caste text = null,
    address text = null, state int = null, city int = null, nationality text = null, mother_tongue text = null,
    body_illness text = null,
    parents_name text = null, parents_relation text = null, parents_qualification text = null, parents_profession text = null,
    parents_contact_no text = null, guardians_name text = null, guardians_relation text = null,
    guardians_qualificaton text = null, guardians_profession text = null, guardians_contact_no text = null,
    siblings_name text = null, siblings_school text = null, siblings_class text = null, sibling_relation text = null,
    last_school_name text = null, last_passing_year timestamp = null, reason_of_leaving_school text = null,
    joining_reason text = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_student_master t set surname = surname, name = name, fathername = fathername, gender = gender, dob = dob,
        contact_no = contact_no, email = email, student_photo = student_photo, standard_id = standard_id, class_id = class_id,
        pre_standard = pre_standard, pre_standard_perc = pre_standard_perc, last_marksheet = last_marksheet,
        leaving_certi = leaving_certi, inquiry_status = inquiry_status, religion = religion, caste = caste, address = address,
        state = state, city = city, nationality = nationality, mother_tongue = mother_tongue, body_illness = body_illness,
        parents_name = coalesce(parents_name, t.parents_name), parents_relation = coalesce(parents_relation, t.parents_relation),
        parents_qualification = coalesce(parents_qualification, t.parents_qualification),
        parents_profession = coalesce(parents_profession, t.parents_profession),
        parents_contact_no = coalesce(parents_contact_no, t.parents_contact_no),
        guardians_name = coalesce(guardians_name, t.guardians_name), guardians_relation = coalesce(guardians_relation, t.guardians_relation),
        guardians_qualificaton = coalesce(guardians_qualificaton, t.guardians_qualificaton),
        guardians_profession = coalesce(guardians_profession, t.guardians_profession),
        guardians_contact_no = coalesce(guardians_contact_no, t.guardians_contact_no),
        siblings_name = coalesce(siblings_name, t.siblings_name), siblings_school = coalesce(siblings_school, t.siblings_school),
        siblings_class = coalesce(siblings_class, t.siblings_class), sibling_relation = coalesce(sibling_relation, t.sibling_relation),
        last_school_name = last_school_name, last_passing_year = last_passing_year,
        reason_of_leaving_school = reason_of_leaving_school, joining_reason = joining_reason, udate = localtimestamp
    where t.ref_id = ref_id;
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_insert_student_master(surname text = null, name text = null, fathername text = null, gender text = null,
    dob timestamp = null, contact_no bigint = null, email text = null, student_photo text = null, pre_standard text = null,
    pre_standard_perc text = null, last_marksheet text = null, leaving_certi text = null, inquiry_status int = 2,
    religion text = null, caste text = null, address text = null, state int = null, city int = null, nationality text = null,
    mother_tongue text = null, body_illness text = null, last_school_name text = null, last_passing_year timestamp = null,
    reason_of_leaving_school text = null, joining_reason text = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_student_master (surname, name, fathername, gender, dob, contact_no, email, student_photo, pre_standard,
        pre_standard_perc, last_marksheet, leaving_certi, inquiry_status, religion, caste, address, state, city, nationality,
        mother_tongue, body_illness, last_school_name, last_passing_year, reason_of_leaving_school, joining_reason)
    values (surname, name, fathername, gender, dob, contact_no, email, student_photo, pre_standard,
        pre_standard_perc, last_marksheet, leaving_certi, inquiry_status, religion, caste, address, state, city, nationality,
        mother_tongue, body_illness, last_school_name, last_passing_year, reason_of_leaving_school, joining_reason);
    get diagnostics n = row_count;
    return n;
end $$;

-- The newest student.
create function sp_select_stu_master_id() returns table (ref_id text) language sql as $$
    select s.ref_id from tbl_student_master s where s.inquiry_status = 2 order by s.id desc limit 1
$$;

create function sp_insert_parents_details(stu_master_id text, parent_name text = null, parent_relation text = null,
    parent_qualification text = null, parent_profession text = null, parent_contact_no bigint = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_parent_detail (stu_master_id, parent_name, parent_relation, parent_qualification, parent_profession, parent_contact_no)
    values (stu_master_id, parent_name, parent_relation, parent_qualification, parent_profession, parent_contact_no);
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_insert_guardians_details(stu_master_id text, guardian_name text = null, guardian_relation text = null,
    guardian_qualification text = null, guardian_profession text = null, guardian_contact_no bigint = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_guardians_detail (stu_master_id, guardian_name, guardian_relation, guardian_qualification, guardian_profession, guardian_contact_no)
    values (stu_master_id, guardian_name, guardian_relation, guardian_qualification, guardian_profession, guardian_contact_no);
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_insert_sibling_details(stu_master_id text, sibling_name text = null, sibling_school text = null,
    sibling_standard text = null, sibling_relation text = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_sibling_detail (stu_master_id, sibling_name, sibling_school, sibling_standard, sibling_relation)
    values (stu_master_id, sibling_name, sibling_school, sibling_standard, sibling_relation);
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_all_inquiry_details() returns setof student_master_rows language sql as $$
    select * from student_master_rows s where s.inquiry_status in (1, 3) order by s.id
$$;

create function sp_select_single_inquiry(ref_id text) returns setof student_master_rows language sql as $$
    select * from student_master_rows s where s.ref_id = $1
$$;

create function sp_all_admission_list() returns setof student_master_rows language sql as $$
    select * from student_master_rows s where s.inquiry_status = 2 order by s.id
$$;

create function sp_insert_student_identity(student_id text, standard_id text = null, class_id text = null,
    roll_no int = null, gr_no int = null, status boolean = true)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_student_identity (student_id, standard_id, class_id, roll_no, gr_no, status)
    values (student_id, standard_id, class_id, roll_no, gr_no, status);
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_update_gr_no_in_student_master(ref_id text, standard_id text = null, class_id text = null,
    roll_no int = null, gr_no int = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_student_master t set standard_id = standard_id, class_id = class_id, roll_no = roll_no, gr_no = gr_no,
        udate = localtimestamp
    where t.ref_id = ref_id;
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_change_status_to_cancel_in_student_master(ref_id text) returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_student_master t set inquiry_status = 3, udate = localtimestamp where t.ref_id = ref_id and t.inquiry_status = 1;
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_year_from_student_master() returns table (year int) language sql as $$
    select distinct extract(year from s.last_passing_year)::int from tbl_student_master s
    where s.last_passing_year is not null order by 1
$$;

-- Students: search, details, family and medical records --------------------------------------

create table tbl_medical_detail (
    id serial primary key,
    ref_id text generated always as ('MEDICAL' || id) stored unique,
    student_id text,
    gr_no int,
    height text,
    weight text,
    blood_group text,
    body_weakness text,
    weakness_description text,
    Remark text,
    Report_date timestamp
);

-- Admitted students whose names (or GR number) hold the keyword, in a standard, class and passing
-- year; an empty filter takes all.
create function sp_search_student(searchkeyword text = '', standard_id text = '', class_id text = '', year text = '')
returns table (ref_id text, Student_photo text, name text, surname text, fathername text, standard_id text, standard_name text,
    class_id text, class_name text, contact_no bigint, roll_no int, gr_no int, dob timestamp, address text,
    city_Name text, State_Name text, blood_group text)
language sql as $$
    select s.ref_id, s.student_photo, s.name, s.surname, s.fathername, s.standard_id, st.name, s.class_id, c.name,
        coalesce(s.contact_no, 0), coalesce(s.roll_no, 0), coalesce(s.gr_no, 0), coalesce(s.dob, '1900-01-01'), s.address,
        ci.city_Name, sa.State_Name,
        (select m.blood_group from tbl_medical_detail m where m.student_id = s.ref_id order by m.id desc limit 1)
    from tbl_student_master s
    left join tbl_standard st on st.ref_id = s.standard_id
    left join Class c on c.ref_id = s.class_id
    left join tbl_city ci on ci.city_Id = s.city
    left join tbl_state sa on sa.State_Id = s.state
    where s.inquiry_status = 2
      and (coalesce($1, '') = '' or s.name ilike '%' || $1 || '%' or s.surname ilike '%' || $1 || '%'
           or s.fathername ilike '%' || $1 || '%' or s.gr_no::text = $1)
      and (coalesce($2, '') = '' or s.standard_id = $2)
      and (coalesce($3, '') = '' or s.class_id = $3)
      and (coalesce($4, '') = '' or extract(year from s.last_passing_year)::text = $4)
    order by s.standard_id, s.class_id, s.roll_no, s.id
$$;

create function sp_search_student_for_idcard(searchkeyword text = '', standard_id text = '', class_id text = '', year text = '')
returns table (ref_id text, Student_photo text, name text, surname text, fathername text, standard_id text, standard_name text,
    class_id text, class_name text, contact_no bigint, roll_no int, gr_no int, dob timestamp, address text,
    city_Name text, State_Name text, blood_group text)
language sql as $$
    select * from sp_search_student($1, $2, $3, $4)
$$;

create function sp_select_single_student_detail(ref_id text) returns setof student_master_rows language sql as $$
    select * from student_master_rows s where s.ref_id = $1
$$;

create function sp_parent_info(student_id text) returns setof tbl_parent_detail language sql as $$
    select * from tbl_parent_detail p where p.stu_master_id = $1 order by p.id
$$;

create function sp_guardian_info(student_id text) returns setof tbl_guardians_detail language sql as $$
    select * from tbl_guardians_detail g where g.stu_master_id = $1 order by g.id
$$;

create function sp_sibling_info(student_id text) returns setof tbl_sibling_detail language sql as $$
    select * from tbl_sibling_detail b where b.stu_master_id = $1 order by b.id
$$;

create function sp_get_medical_detail(ref_id text) returns setof tbl_medical_detail language sql as $$
    select * from tbl_medical_detail m where m.student_id = $1 order by m.id
$$;

create function sp_insert_medical_detail(student_id text, gr_no int = null, height text = null, weight text = null,
    blood_group text = null, body_weakness text = null, weakness_description text = null, Remark text = null,
    Report_date timestamp = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    insert into tbl_medical_detail (student_id, gr_no, height, weight, blood_group, body_weakness, weakness_description, Remark, Report_date)
    values (student_id, gr_no, height, weight, blood_group, body_weakness, weakness_description, Remark, Report_date);
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_update_medical_detail(medical_id text, gr_no int = null, height text = null, weight text = null,
    blood_group text = null, body_weakness text = null, weakness_description text = null, Remark text = null,
    Report_date timestamp = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_medical_detail m set gr_no = gr_no, height = height, weight = weight, blood_group = blood_group,
        body_weakness = body_weakness, weakness_description = weakness_description, Remark = Remark, Report_date = Report_date
    where m.ref_id = medical_id;
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_update_Student_master(ref_id text, surname text = null, name text = null, fathername text = null,
    gender text = null, dob timestamp = null, contact_no bigint = null, email text = null, student_photo text = null,
    standard_id text = null, class_id text = null, pre_standard text = null, pre_standard_perc text = null,
    last_marksheet text = null, leaving_certi text = null, inquiry_status int = 2, religion text = null, caste text = null,
    address text = null, state int = null, city int = null, nationality text = null, mother_tongue text = null,
    body_illness text = null, last_school_name text = null, last_passing_year timestamp = null,
    reason_of_leaving_school text = null, joining_reason text = null)
returns int language sql as $$
    select sp_update_admission_inquiry1(ref_id => $1, surname => $2, name => $3, fathername => $4, gender => $5, dob => $6,
        contact_no => $7, email => $8, student_photo => $9, standard_id => $10, class_id => $11, pre_standard => $12,
        pre_standard_perc => $13, last_marksheet => $14, leaving_certi => $15, inquiry_status => $16, religion => $17,
        caste => $18, address => $19, state => $20, city => $21, nationality => $22, mother_tongue => $23,
        body_illness => $24, last_school_name => $25, last_passing_year => $26, reason_of_leaving_school => $27,
        joining_reason => $28)
$$;

create function sp_update_parents_details(ref_id text, parent_name text = null, parent_relation text = null,
    parent_qualification text = null, parent_profession text = null, parent_contact_no bigint = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_parent_detail p set parent_name = parent_name, parent_relation = parent_relation,
        parent_qualification = parent_qualification, parent_profession = parent_profession, parent_contact_no = parent_contact_no
    where p.ref_id = ref_id;
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_update_guardian_details(ref_id text, guardian_name text = null, guardian_relation text = null,
    guardian_qualification text = null, guardian_profession text = null, guardian_contact_no bigint = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_guardians_detail g set guardian_name = guardian_name, guardian_relation = guardian_relation,
        guardian_qualification = guardian_qualification, guardian_profession = guardian_profession,
        guardian_contact_no = guardian_contact_no
    where g.ref_id = ref_id;
    get diagnostics n = row_count;
    return n;
end $$;

create function sp_update_sibling_info(ref_id text, sibling_name text = null, sibling_school text = null,
    sibling_standard text = null, sibling_relation text = null)
returns int language plpgsql as $$
#variable_conflict use_variable
declare n int;
begin
    update tbl_sibling_detail b set sibling_name = sibling_name, sibling_school = sibling_school,
        sibling_standard = sibling_standard, sibling_relation = sibling_relation
    where b.ref_id = ref_id;
    get diagnostics n = row_count;
    return n;
end $$;

-- Excel export and import --------------------------------------------------------------------

-- The import adds rows with a positional "values(@file_name, @import_date)": those two come first.
create table tbl_ImportData_details (
    file_name text,
    import_date timestamp,
    id serial primary key
);

create function sp_get_all_gr() returns table (gr_no int) language sql as $$
    select s.gr_no from tbl_student_master s where s.gr_no is not null
$$;

-- The export's sheets have the import's columns (names where the import takes names); the
-- blank format (the ...Sample procedures) has the same columns and no rows.
create type export_student as (surname text, name text, fathername text, gender text, dob timestamp, contact_no bigint,
    email text, pre_standard text, pre_standard_perc text, religion text, caste text, address text, state text, city text,
    nationality text, mother_tongue text, body_illness text, last_school_name text, last_passing_year timestamp,
    reason_of_leaving_school text, joining_reason text, standard_id text, class_id text, roll_no int, gr_no int);
create type export_parent as (gr_no int, parent_name text, parent_relation text, parent_qualification text,
    parent_profession text, parent_contact_no bigint);
create type export_sibling as (gr_no int, sibling_name text, sibling_school text, sibling_standard text, sibling_relation text);
create type export_guardian as (gr_no int, guardian_name text, guardian_relation text, guardian_qualification text,
    guardian_profession text, guardian_contact_no bigint);

create function sp_select_ExportStudentMaster() returns setof export_student language sql as $$
    select s.surname, s.name, s.fathername, s.gender, s.dob, s.contact_no, s.email, ps.name, s.pre_standard_perc,
        s.religion, s.caste, s.address, sa.State_Name, ci.city_Name, s.nationality, s.mother_tongue, s.body_illness,
        s.last_school_name, s.last_passing_year, s.reason_of_leaving_school, s.joining_reason, st.name, c.name,
        s.roll_no, s.gr_no
    from tbl_student_master s
    left join tbl_standard ps on ps.ref_id = s.pre_standard
    left join tbl_standard st on st.ref_id = s.standard_id
    left join Class c on c.ref_id = s.class_id
    left join tbl_state sa on sa.State_Id = s.state
    left join tbl_city ci on ci.city_Id = s.city
    where s.inquiry_status = 2
    order by s.id
$$;

create function sp_select_ExportParentDetails() returns setof export_parent language sql as $$
    select s.gr_no, p.parent_name, p.parent_relation, p.parent_qualification, p.parent_profession, p.parent_contact_no
    from tbl_parent_detail p join tbl_student_master s on s.ref_id = p.stu_master_id order by p.id
$$;

create function sp_select_ExportSiblings() returns setof export_sibling language sql as $$
    select s.gr_no, b.sibling_name, b.sibling_school, b.sibling_standard, b.sibling_relation
    from tbl_sibling_detail b join tbl_student_master s on s.ref_id = b.stu_master_id order by b.id
$$;

create function sp_select_ExportGuardians() returns setof export_guardian language sql as $$
    select s.gr_no, g.guardian_name, g.guardian_relation, g.guardian_qualification, g.guardian_profession, g.guardian_contact_no
    from tbl_guardians_detail g join tbl_student_master s on s.ref_id = g.stu_master_id order by g.id
$$;

create function sp_select_ExportStudentMasterSample() returns setof export_student language sql as $$ select * from sp_select_ExportStudentMaster() where false $$;
create function sp_select_ExportParentDetailsSample() returns setof export_parent language sql as $$ select * from sp_select_ExportParentDetails() where false $$;
create function sp_select_ExportSiblingsSample() returns setof export_sibling language sql as $$ select * from sp_select_ExportSiblings() where false $$;
create function sp_select_ExportGuardiansSample() returns setof export_guardian language sql as $$ select * from sp_select_ExportGuardians() where false $$;

-- Name -> id lookups of the import.
create function sp_SelectStandardId_ByStandardname(standard_name text) returns table (ref_id text) language sql as $$
    select s.ref_id from tbl_standard s where lower(s.name) = lower(trim($1)) order by s.Id limit 1
$$;

create function sp_SelectClassId_ByClassName(class_name text, standard_id text) returns table (id text) language sql as $$
    select c.ref_id from Class c where lower(c.name) = lower(trim($1)) and c.standard_id = $2 order by c.Id limit 1
$$;

create function sp_selectStateid_ByStateName(state_name text) returns table (State_Id int) language sql as $$
    select s.State_Id from tbl_state s where lower(s.State_Name) = lower(trim($1)) limit 1
$$;

create function sp_selectCityid_ByCityName(state_id text, city_name text) returns table (city_Id int) language sql as $$
    select c.city_Id from tbl_city c where c.State_Id::text = $1 and lower(c.city_Name) = lower(trim($2)) limit 1
$$;

-- Seed: the administrator group (GROUP1 sees every menu) and its first user.
insert into tbl_group (name) values ('Administrator');
insert into tbl_User_detail (username, password, group_id, email) values ('admin', 'Admin@123', 'GROUP1', 'admin@school.local');
insert into tbl_Menu (MenuTitle, MenuCategory) values
    ('Groups', 'Accounts'), ('Users', 'Accounts'), ('Change Password', 'Accounts'), ('Uniqueness Check', 'Accounts'),
    ('Classes', 'Masters'),
    ('Admission Inquiries', 'Admissions'), ('New Admission', 'Admissions'), ('Admissions', 'Admissions'),
    ('GR and Roll Numbers', 'Admissions'),
    ('Students', 'Students'), ('ID Cards', 'Students'), ('Import Students', 'Students'), ('Export Students', 'Students'),
    ('Administrator', 'Student Management'), ('Teacher', 'Student Management'), ('Student', 'Student Management');
