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

-- Seed: a rate set, three systems, the regions, the first administrator.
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
