-- Database "messaging" (connection string SMSConn): the SMS messaging administration program.

-- Operation log.
create table SMS_Log (
    ID serial primary key,
    OperatorITCode varchar(50),
    OperatorDate timestamp,
    OperatorType varchar(20),
    OperatorContent varchar(1000),
    OperatorObj varchar(200),
    NewInfo varchar(4000),
    OldInfo varchar(4000)
);

-- Operators with every right (SMS_UserInfo.IsAdmin).
create table SMS_Admin (
    UserID varchar(50) primary key
);

-- 单位时间短信数: rate and resend parameter sets.
create table SMS_UnitTimeMessageCount (
    ID varchar(20) primary key,
    Name varchar(100),
    PercentSecond int not null default 0,
    MessageCount int not null default 0,
    ReSendTimes int not null default 0,
    SpaceMinute int not null default 0
);

-- Business systems that send SMS.
create table SMS_SystemInfo (
    SystemID varchar(20) primary key,
    SystemName varchar(100) not null,
    SystemDesc varchar(200),
    SystemIP varchar(50),
    IsOpen int not null default 1,
    UnitTimeID varchar(20),
    ContactName varchar(50),
    ContactPhone varchar(50),
    ContactEmail varchar(100),
    CreatedByITCODE varchar(50),
    CreatedTime timestamp default localtimestamp,
    UpdatedByITCODE varchar(50),
    UpdatedTime timestamp default localtimestamp
);

-- Regions: area (大区) > sub-area (分区) > province > city area > city.
create table e04_area (areaid varchar(20) primary key, areaname varchar(50));
create table e04_subarea (subareaid varchar(20) primary key, subareaname varchar(50), areaid varchar(20));
create table e04_province (provinceid varchar(20) primary key, provincename varchar(50), subareaid varchar(20));
create table e04_cityarea (cityareaid int primary key, cityareaname varchar(50), provinceid varchar(20));
create table e04_city_new (cityid varchar(20) primary key, cityname varchar(50), cityareaid int);

-- SQL Server compares a number with a pattern as text: let "int like '...'" work here too.
create function int_like(int, text) returns boolean language sql immutable as $$ select $1::text like $2 $$;
create operator ~~ (leftarg = int, rightarg = text, function = int_like);
create function int_ilike(int, text) returns boolean language sql immutable as $$ select $1::text ilike $2 $$;
create operator ~~* (leftarg = int, rightarg = text, function = int_ilike);

-- The regions flattened: each city with its city area, province, sub-area and area.
create view v_region as
    select a.areaid, a.areaname, s.subareaid, s.subareaname, p.provinceid, p.provincename,
           c.cityareaid, c.cityareaname, t.cityid, t.cityname
    from e04_area a
    left join e04_subarea s on s.areaid = a.areaid
    left join e04_province p on p.subareaid = s.subareaid
    left join e04_cityarea c on c.provinceid = p.provinceid
    left join e04_city_new t on t.cityareaid = c.cityareaid;

-- User types: a tree whose ids are prefix-coded, 2 digits a level; top-level types have
-- ParentTypeID '-1' and belong to a system.
create table SMS_UserTypeInfo (
    UserTypeID varchar(20) primary key,
    UserTypeName varchar(50) not null,
    ParentTypeID varchar(20) not null,
    SystemID varchar(20),
    CurrentValue int not null default 0,
    CreatedByITCODE varchar(50),
    CreatedTime timestamp,
    UpdatedByITCODE varchar(50),
    UpdatedTime timestamp
);

-- SMS users (employees of the HR system are also the operators).
create table SMS_UserInfo (
    UserID varchar(50) primary key,
    UserName varchar(50),
    UserMobile varchar(20),
    Email varchar(100),
    IsValid int not null default 1,
    SystemID varchar(20),
    SystemName varchar(100),
    UserLevel varchar(20),
    UserTypeID varchar(20),
    AreaID varchar(20), Area varchar(50),
    SubAreaID varchar(20), SubArea varchar(50),
    ProvinceID varchar(20), Province varchar(50),
    CityAreaID int, CityArea varchar(50),
    CityID varchar(20), City varchar(50)
);

-- A user's second-level types.
create table SMS_DLXUserType (UserID varchar(50), UserTypeID varchar(20));

-- A user's SMS reception per system.
create table SMS_UserSystemRelation (
    ID serial primary key,
    UserID varchar(50) not null,
    SystemID varchar(20) not null,
    ReceiveMessage int not null default 1,
    SMSOpenTime varchar(50),
    SMSCloseTime varchar(50),
    unique (UserID, SystemID)
);

-- Operators' rights on regions: Type AREA, SUBAREA, PROVINCE, CITYAREA or CITY, and its id.
create table SMS_UserRight (
    ID serial primary key,
    UserID varchar(50) not null,
    Type varchar(20) not null,
    Value varchar(20) not null
);

-- User levels of each second-level user type (SMS_UserInfo.UserLevel holds LevelID). TypeID is
-- char(n), whose comparisons ignore trailing blanks as SQL Server's do (UserSendMessage pads it).
create table SMS_UserLevel (
    LevelID varchar(20) primary key,
    LevelName varchar(50) not null,
    TypeID char(20) not null
);

-- Product groups.
create table SMS_ProductInfo (
    ProductID varchar(20) primary key,
    ProductName varchar(100) not null
);

-- Send levels (priorities) of outgoing messages.
create table SMS_SendLevel (
    SendLevelName varchar(20) primary key,
    LevelMark varchar(50) not null
);

-- Roles: send level and limit, and their data scope as comma-separated ids (types and levels by name).
create table SMS_RoleInfo (
    RoleID serial primary key,
    RoleName varchar(100) not null,
    IsValid int not null default 1,
    SendLevelName varchar(20),
    SendLimitCount int not null default 0,
    SystemIDList varchar(1000), ProductIDList varchar(1000), TypeList varchar(1000), LevelList varchar(1000),
    AreaIDList varchar(1000), SubareaIDList varchar(1000), ProvinceIDList varchar(1000),
    CityAreaIDList varchar(1000), CityIDList varchar(1000),
    CreatedByITCODE varchar(50), CreatedTime timestamp,
    UpdatedByItcode varchar(50), UpdatedTime timestamp
);

-- The users of a role.
create table SMS_RoleAndUserRelation (
    RoleID int not null,
    UserID varchar(50) not null,
    primary key (RoleID, UserID)
);

-- Request codes: keywords of SMS sent in by users, with the reply or the SQL to run.
create table SMS_RequestCodeInfo (
    SMSCode varchar(50) primary key,
    SMSContent varchar(1000),
    SMSSQL varchar(4000),
    SystemID varchar(20),
    SystemName varchar(100),
    IsReply int not null default 0
);

-- Users by product and by type (the recipient search of UserSendMessage).
create table SMS_GARROVELUserProduct (UserID varchar(50), ProductID varchar(20));
create table SMS_GARROVELUserType (UserID varchar(50), UserTypeID varchar(20));

-- An operator's (SendMan) pending recipients.
create table SendMessage (
    ID serial primary key,
    UserID varchar(50),
    UserName varchar(50),
    UserPhone varchar(20),
    SendMan varchar(50) not null
);

-- The send queue: one row a recipient, for the SMS gateway (SendType 0 now, 1 at SendTime).
create table SMS_MessageSendQueue (
    ID serial primary key,
    UserID varchar(50), UserMobile varchar(20),
    MessageContent varchar(1000) not null,
    SendType int not null, SendTime timestamp not null, SendLevelName varchar(20),
    SendMan varchar(50), ClientIP varchar(50), SystemID varchar(20)
);

-- Every message received for sending, with the recipient's region then; IsSuccess 0 waiting, 1 sent, 2 failed.
create table SMS_MessageReceiveHistory (
    ID serial primary key,
    UserID varchar(50), UserName varchar(50), UserMobile varchar(20),
    MessageContent varchar(1000) not null,
    SendType int not null default 0, SendTime timestamp not null, SendLevelName varchar(20),
    SendMan varchar(50), ClientIP varchar(50), SystemID varchar(20),
    IsSuccess int not null default 0,
    AreaID varchar(20), Area varchar(50), SubAreaID varchar(20), SubArea varchar(50),
    ProvinceID varchar(20), Province varchar(50), CityAreaID int, CityArea varchar(50),
    CityID varchar(20), City varchar(50)
);

-- Operators' own groups of recipients, and their members (by mobile).
create table SMS_Group (
    GroupID serial primary key,
    GroupName varchar(100) not null,
    IsValid int not null default 1,
    ITCode varchar(50) not null
);
create table SMS_GroupUser (
    GroupID int not null,
    UserMobile varchar(20) not null,
    UserID varchar(50), UserName varchar(50), Position varchar(50),
    IsOpen int not null default 1,
    primary key (GroupID, UserMobile)
);

-- SMS sent in by users (SubmitTime received, RequestTime fetched by the system).
create table SMS_MessageRequireFromUser (
    ID serial primary key,
    UserMobile varchar(20) not null,
    MessageContent varchar(1000),
    SubmitTime timestamp not null,
    RequestTime timestamp
);

-- T-SQL's datediff(unit, start, end) for the units used here; the SQL Server stand-in passes the unit quoted.
create function datediff(unit text, a timestamp, b timestamp) returns int language sql immutable as $$
    select case lower(unit)
        when 'year' then extract(year from b)::int - extract(year from a)::int
        when 'month' then (extract(year from b)::int * 12 + extract(month from b)::int) - (extract(year from a)::int * 12 + extract(month from a)::int)
        when 'day' then b::date - a::date
    end $$;

-- Seed: a rate set, three systems, the regions, the first administrator, user types, a few users.
insert into SMS_UnitTimeMessageCount values ('01', '默认', 60, 100, 3, 10);
insert into SMS_SystemInfo (SystemID, SystemName, SystemDesc, IsOpen, UnitTimeID, CreatedByITCODE, UpdatedByITCODE) values
    ('HR', '人力资源系统', '员工信息', 1, '01', 'admin', 'admin'),
    ('CRM', '客户关系系统', '客户通知', 1, '01', 'admin', 'admin'),
    ('ERP', '企业资源系统', '订单通知', 0, '01', 'admin', 'admin');
insert into e04_area values ('01', '华北大区'), ('02', '华东大区');
insert into e04_subarea values ('0101', '京津分区', '01'), ('0102', '河北分区', '01'), ('0201', '上海分区', '02'), ('0202', '江苏分区', '02');
insert into e04_province values ('110', '北京', '0101'), ('120', '天津', '0101'), ('130', '河北', '0102'), ('310', '上海', '0201'), ('320', '江苏', '0202');
insert into e04_cityarea values (1, '北京城区', '110'), (2, '天津城区', '120'), (3, '石家庄地区', '130'), (4, '上海城区', '310'), (5, '苏南', '320');
insert into e04_city_new values ('1101', '北京市', 1), ('1201', '天津市', 2), ('1301', '石家庄市', 3), ('3101', '上海市', 4), ('3201', '南京市', 5), ('3202', '苏州市', 5);
insert into SMS_Admin values ('admin');
insert into SMS_UserTypeInfo values
    ('01', '员工', '-1', 'HR', 2, 'admin', localtimestamp, 'admin', localtimestamp),
    ('0101', '正式员工', '01', '', 0, 'admin', localtimestamp, 'admin', localtimestamp),
    ('0102', '实习生', '01', '', 0, 'admin', localtimestamp, 'admin', localtimestamp),
    ('02', '客户', '-1', 'CRM', 1, 'admin', localtimestamp, 'admin', localtimestamp),
    ('0201', 'VIP客户', '02', '', 0, 'admin', localtimestamp, 'admin', localtimestamp);
insert into SMS_UserInfo values
    ('admin', '管理员', '13800000000', 'admin@corp.cn', 1, 'HR', '人力资源系统', '1', '01', '01', '华北大区', '0101', '京津分区', '110', '北京', 1, '北京城区', '1101', '北京市'),
    ('wangming', '王明', '13800000001', 'wangming@corp.cn', 1, 'HR', '人力资源系统', '2', '01', '02', '华东大区', '0201', '上海分区', '310', '上海', 4, '上海城区', '3101', '上海市'),
    ('lilei', '李雷', '13800000002', 'lilei@corp.cn', 1, 'HR', '人力资源系统', '3', '01', '01', '华北大区', '0101', '京津分区', '120', '天津', 2, '天津城区', '1201', '天津市'),
    ('zhanghua', '张华', '13900000003', 'zhanghua@mail.cn', 1, 'CRM', '客户关系系统', '4', '02', '02', '华东大区', '0202', '江苏分区', '320', '江苏', 5, '苏南', '3201', '南京市'),
    ('liuyang', '刘洋', '13900000004', 'liuyang@mail.cn', 0, 'CRM', '客户关系系统', '', '02', '01', '华北大区', '0102', '河北分区', '130', '河北', 3, '石家庄地区', '1301', '石家庄市');
insert into SMS_DLXUserType values ('wangming', '0101'), ('lilei', '0102'), ('zhanghua', '0201');
insert into SMS_UserSystemRelation (UserID, SystemID, ReceiveMessage) values
    ('admin', 'HR', 1), ('admin', 'CRM', 0), ('wangming', 'HR', 1), ('lilei', 'HR', 0),
    ('zhanghua', 'CRM', 1), ('liuyang', 'CRM', 1);
insert into SMS_UserRight (UserID, Type, Value) values ('wangming', 'AREA', '02');
insert into SMS_UserLevel values ('1', '普通员工', '0101'), ('2', '部门经理', '0101'), ('3', '实习生', '0102'), ('4', '普通客户', '0201'), ('5', '重要客户', '0201');
insert into SMS_ProductInfo values ('P01', '笔记本'), ('P02', '台式机'), ('P03', '服务器');
insert into SMS_SendLevel values ('1', '高(立即发送)'), ('2', '中'), ('3', '低');
insert into SMS_RoleInfo (RoleName, IsValid, SendLevelName, SendLimitCount, SystemIDList, ProductIDList, TypeList, LevelList,
    AreaIDList, SubareaIDList, ProvinceIDList, CityAreaIDList, CityIDList, CreatedByITCODE, CreatedTime, UpdatedByItcode, UpdatedTime) values
    ('华东发送员', 1, '2', 500, 'HR', '', '员工', '', '02', '', '', '', '', 'admin', localtimestamp, 'admin', localtimestamp);
insert into SMS_RoleAndUserRelation values (1, 'wangming');
insert into SMS_RequestCodeInfo values ('CX', '查询请回复CX+工号', '', 'HR', '人力资源系统', 1);
insert into SMS_GARROVELUserProduct values ('wangming', 'P01'), ('lilei', 'P02'), ('zhanghua', 'P01');
insert into SMS_GARROVELUserType values ('wangming', '0101'), ('lilei', '0102'), ('zhanghua', '0201');
insert into SMS_MessageRequireFromUser (UserMobile, MessageContent, SubmitTime, RequestTime) values
    ('13800000001', 'CX wangming', localtimestamp - interval '1 hour', localtimestamp),
    ('13900000003', 'TD', localtimestamp - interval '40 days', localtimestamp - interval '40 days');
