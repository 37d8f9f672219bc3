-- Схема базы журнала документов: таблицы и поля, которые называют запросы страницы

-- пользователи: key - ключ, parent - ключ руководителя ('0_' у руководителя),
-- viv - видит только адресованное ему и руководителю, ispol - исполнитель
CREATE TABLE login9 (
    key text,
    text text,
    parent text,
    viv boolean NOT NULL DEFAULT false,
    ispol boolean NOT NULL DEFAULT false
);

-- организации
CREATE TABLE rekv (
    nn numeric,
    naim text
);

-- входящие
CREATE TABLE vx (
    nom serial,
    org numeric,
    datt0 text NOT NULL DEFAULT '',
    dkk0 text NOT NULL DEFAULT '',
    dsnk0 text NOT NULL DEFAULT '',
    nmestonah text NOT NULL DEFAULT '',
    ktr boolean NOT NULL DEFAULT false,
    pop1 text, pop2 text, pop3 text, pop4 text, pop5 text,
    otvall text, otvall1 text, otvall2 text, otvall3 text,
    pol text,
    dop6 text
);

-- исходящие
CREATE TABLE ish (
    nomis serial,
    org numeric,
    datt0 text NOT NULL DEFAULT '',
    dsk0 text NOT NULL DEFAULT '',
    datisp0 text NOT NULL DEFAULT '',
    nmestonah text NOT NULL DEFAULT '',
    kon boolean NOT NULL DEFAULT false,
    pop1 text, pop2 text, pop3 text, pop4 text, pop5 text,
    otprav text,
    ispol text
);

-- внутренние
CREATE TABLE vnu (
    nomis serial,
    org numeric,
    datt0 text NOT NULL DEFAULT '',
    dsk0 text NOT NULL DEFAULT '',
    datisp0 text NOT NULL DEFAULT '',
    nmestonah text NOT NULL DEFAULT '',
    kon boolean NOT NULL DEFAULT false,
    pop1 text, pop2 text, pop3 text, pop4 text, pop5 text,
    otvall text, otvall1 text, otvall2 text, otvall3 text,
    poluch text,
    otprav text,
    ispol text
);
