-- The desktop program's database, created by Helper.GetConnectionString when the file is new.
CREATE TABLE Users (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    DepartmentID INTEGER NOT NULL DEFAULT 0,
    Username TEXT NOT NULL,
    NameSurname TEXT,
    Password TEXT,
    EMail TEXT,
    Active INTEGER NOT NULL DEFAULT 1,
    Roles TEXT
);

CREATE TABLE Groups (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    GroupName TEXT,
    Explanation TEXT,
    OrderNo INTEGER NOT NULL DEFAULT 0,
    Date1 TEXT,
    Date2 TEXT,
    Active INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Master (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupID INTEGER NOT NULL REFERENCES Groups(ID),
    Text1 TEXT,
    Text2 TEXT,
    Date1 TEXT
);

CREATE TABLE Detail (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    MasterID INTEGER NOT NULL REFERENCES Master(ID),
    Text1 TEXT,
    Text2 TEXT,
    Date1 TEXT,
    Active INTEGER NOT NULL DEFAULT 1
);

-- The first user (README): nothing in the program can create one. The password is stored as
-- Cipher.Encrypt gives it.
INSERT INTO Users (Username, NameSurname, Password, Active) VALUES ('admin', 'Administrator', 'jGl25bVBBBW96Qi9Te4V37Fnqchz/Eu4qB9vKrRIqRg=', 1);
