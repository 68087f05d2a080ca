-- Database "student" (connection string SMSModelContainer111): the EF6 student-management part
-- (administrator, teacher and student pages). The tables of the model SMSModel111 (src/SMS/SMS/).

create table Students (
    Id serial primary key,
    Name text,
    UserName text,
    Password text,
    Address text,
    Sem int not null default 1
);

create table Teachers (
    Id serial primary key,
    Name text,
    Password text,
    UserName text,
    Address text
);

create table Courses (
    Id serial primary key,
    Name text,
    Teacher_Id int references Teachers (Id) on delete set null
);

create table Submissions (
    Id serial primary key,
    Name text,
    Path text,
    StudentId int not null references Students (Id) on delete cascade,
    TeacherId int not null references Teachers (Id) on delete cascade,
    CourseId int not null references Courses (Id)
);

create table Assignments (
    Id serial primary key,
    Name text,
    path text,
    CourseId int not null references Courses (Id)
);

create table CourseGrades (
    Id serial primary key,
    Marks double precision not null,
    gpa double precision not null,
    CSem int not null,
    StudentId int not null references Students (Id) on delete cascade,
    CourseId int not null references Courses (Id)
);

create table Attendances (
    Id serial primary key,
    Sem int not null,
    Status int not null,
    Date text,
    StudentId int not null references Students (Id) on delete cascade
);

create table Admins (
    Id serial primary key,
    UserName text,
    Password text
);

create table StudentCourse (
    Students_Id int not null references Students (Id) on delete cascade,
    Courses_Id int not null references Courses (Id) on delete cascade,
    primary key (Students_Id, Courses_Id)
);

-- Seed: the courses (no page adds one) and the administrator account.
insert into Courses (Name) values ('Mathematics'), ('Physics'), ('English'), ('Computer Science');
insert into Admins (UserName, Password) values ('admin', 'Admin@123');
