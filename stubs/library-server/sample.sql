-- Stand-in for the vendor's library server content: sample rows for mydomains_docs, each naming a
-- file under stubs/library-server/files/ (served over HTTP by python3 -m http.server).
-- Load after 004_gTools/db/create.sql and schema.sql (see the README).
INSERT INTO brand_table VALUES (1, 'Sample Brand');
INSERT INTO category_table VALUES (1, 'TV'), (2, 'DVD'), (3, 'Receiver');
INSERT INTO model_table VALUES (1, 'Sample Model');
INSERT INTO ir_table (Name, Filename, Brand, Category, Date) VALUES
  ('Sample TV.hir', 'Sample TV.hir', 1, 1, '1/15/2025 10:00:00 AM'), ('Sample DVD.hir', 'Sample DVD.hir', 1, 2, '1/15/2025 10:00:00 AM');
INSERT INTO serial_table (Name, Filename, Brand, Category, Date) VALUES ('Sample Receiver.hsr', 'Sample Receiver.hsr', 1, 3, '1/15/2025 10:00:00 AM');
INSERT INTO firmware_table (Name, Filename, Model, Date, ModelType) VALUES ('sample_1_0_0.bin', 'sample_1_0_0.bin', 1, '1/15/2025 10:00:00 AM', 'Sample Model');
INSERT INTO language_table (Name, Filename, Date) VALUES ('Lang_sample.xml', 'Lang_sample.xml', '1/15/2025 10:00:00 AM'),
  ('Lang_ger.xml', 'Lang_ger.xml', '1/15/2025 10:00:00 AM'), ('Lang_rus.xml', 'Lang_rus.xml', '1/15/2025 10:00:00 AM');
INSERT INTO help_table (Name, Filename, Date) VALUES ('g!Tools.chm', 'g!Tools.chm', '1/15/2025 10:00:00 AM');
INSERT INTO icon_folders VALUES (1, -1, 'Channels'), (2, -1, 'Media');
INSERT INTO icon_table (Name, Filename, Country, Date) VALUES ('Sample.png', 'Sample.png', 1, '1/15/2025 10:00:00 AM');
INSERT INTO g_categories VALUES (1, 'Sample Brand', 'TV');
INSERT INTO proddata VALUES (1, 1, 'ST-100', 'Sample TV');
INSERT INTO docdata (relprod1, subdate, filetype, link2file, filename) VALUES (1, '1/15/2025 10:00:00 AM', 'Owners Manual', 'Sample_Manual.pdf', 'Sample Manual');
INSERT INTO library_versions VALUES ('Catalog', '1.0.0.1'), ('IR', '1.0.0.1'), ('Serial', '1.0.0.1'), ('Icon', '1.0.0.1'),
  ('Firmware', '1.0.0.1'), ('Language', '1.0.0.1'), ('Help', '1.0.0.1');
-- Manuals of several types for several models (the Manuals page); a document names up to ten
-- products (relprod1..relprod10) and is listed under each. A second help file for the Help page.
INSERT INTO g_categories VALUES (2, 'Sample Brand', 'Receiver'), (3, 'Brivelor', 'Touch Panels');
INSERT INTO proddata VALUES (2, 1, 'ST-200', 'Sample TV 55'), (3, 2, 'SR-10', 'Sample Receiver'), (4, 3, 'g!Touch 7', 'Touch Panel');
INSERT INTO docdata (relprod1, relprod2, subdate, filetype, link2file, filename, rev) VALUES
  (1, 2, '2/3/2025 9:30:00 AM', 'Installation Guide', 'Sample_TV_Install_Guide.pdf', 'TV Installation Guide', '2'),
  (3, 0, '2/3/2025 9:30:00 AM', 'Owners Manual', 'SR-10_Owners_Manual.pdf', 'SR-10 Owners Manual', '1'),
  (4, 0, '2/3/2025 9:30:00 AM', 'Quick Start Guide', 'gTouch7_Quick_Start.pdf', 'g!Touch 7 Quick Start', '');
INSERT INTO help_table (Name, Filename, Date) VALUES ('g!Tools Dealer Guide.chm', 'g!Tools Dealer Guide.chm', '1/15/2025 10:00:00 AM');
