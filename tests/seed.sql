-- Данные тестов: две организации (номера 3 и 7, не 1 по умолчанию); руководитель, подчинённый, бухгалтер (viv false), исполнитель (ispol true)
INSERT INTO rekv (nn, naim) VALUES (3, 'Первая'), (7, 'Вторая');
INSERT INTO login9 (key, text, parent, viv, ispol) VALUES
    ('k1', 'Начальник', '0_', true, false),
    ('k2', 'Иванов', 'k1', true, false),
    ('k3', 'Бухгалтер', 'k1', false, false),
    ('k4', 'Петров', 'k1', true, true);

-- входящие: 1-3 Иванову или руководителю, 4 чужой, 5 другой организации, 6-8 исполнителю, 9 нет
INSERT INTO vx (nom, org, datt0, dsnk0, ktr, nmestonah, pop1, pop3, pop5, otvall1, otvall2, pol, dop6) VALUES
    (1, 3, '', '', false, '', 'Иванов', NULL, NULL, NULL, NULL, NULL, NULL),
    (2, 3, '05.03.2024', '06.03.2024', false, '16/2', NULL, 'Начальник', NULL, NULL, NULL, NULL, NULL),
    (3, 3, '', '', true, '', NULL, NULL, 'Иванов', NULL, NULL, NULL, NULL),
    (4, 3, '', '', false, '', 'Сидоров', NULL, NULL, NULL, NULL, NULL, NULL),
    (5, 7, '', '', false, '', 'Иванов', NULL, NULL, NULL, NULL, NULL, NULL),
    (6, 3, '', '', false, '', NULL, NULL, NULL, 'Сидоров С.С., Петров', NULL, NULL, NULL),
    (7, 3, '', '', false, '', NULL, NULL, NULL, NULL, NULL, 'Петров', NULL),
    (8, 3, '', '', false, '', NULL, NULL, NULL, NULL, NULL, NULL, 'Петров'),
    (9, 3, '', '', false, '', NULL, NULL, NULL, NULL, 'Сидоров Петров', NULL, NULL);

-- исходящие: 1-3 Иванову или руководителю, 4 чужой, 5 другой организации, 6-7 исполнителю
INSERT INTO ish (nomis, org, datisp0, kon, pop1, pop2, pop4, otprav, ispol) VALUES
    (1, 3, '', false, 'Иванов', NULL, NULL, NULL, NULL),
    (2, 3, '07.03.2024', false, NULL, 'Начальник', NULL, NULL, NULL),
    (3, 3, '', true, NULL, NULL, 'Иванов', NULL, NULL),
    (4, 3, '', false, 'Сидоров', NULL, NULL, NULL, NULL),
    (5, 7, '', false, 'Иванов', NULL, NULL, NULL, NULL),
    (6, 3, '', false, NULL, NULL, NULL, 'Петров', NULL),
    (7, 3, '', false, NULL, NULL, NULL, NULL, 'Петров');

-- внутренние: 1-3 Иванову или руководителю, 4 чужой, 5 другой организации, 6-9 исполнителю
INSERT INTO vnu (nomis, org, datisp0, kon, pop1, pop2, otvall3, poluch, otprav, ispol) VALUES
    (1, 3, '', false, 'Иванов', NULL, NULL, NULL, NULL, NULL),
    (2, 3, '08.03.2024', false, 'Начальник', NULL, NULL, NULL, NULL, NULL),
    (3, 3, '', true, NULL, 'Иванов', NULL, NULL, NULL, NULL),
    (4, 3, '', false, 'Сидоров', NULL, NULL, NULL, NULL, NULL),
    (5, 7, '', false, 'Иванов', NULL, NULL, NULL, NULL, NULL),
    (6, 3, '', false, NULL, NULL, 'Петров', NULL, NULL, NULL),
    (7, 3, '', false, NULL, NULL, NULL, 'Петров', NULL, NULL),
    (8, 3, '', false, NULL, NULL, NULL, NULL, 'Петров', NULL),
    (9, 3, '', false, NULL, NULL, NULL, NULL, NULL, 'Петров');
