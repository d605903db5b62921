-- EPDB seed: lookup rows, the database version and the administrator (user admin, password admin)

INSERT INTO `DBProperties` (`ID`, `LatestVersion`) VALUES (0, '1.0.0.0');

INSERT INTO `Users` (`Username`, `Password`, `Select`, `Update`, `Insert`, `Delete`, `Alter`, `Drop`, `ExportFile`, `AdminPanel`,
  `UserTools`, `TableTools`, `CryptTools`, `ExportTable`, `ImportTable`, `DeleteStock`, `UpdateStock`, `InsertStock`, `DeleteBOM`,
  `UpdateBOM`, `InsertBOM`, `Librarian`, `PCBA`, `ArchiveProtect`)
VALUES ('admin', '6c3ab3d796b9fc079e71c20d180bb458435cb4de43e4e8e752453fe163826cd355890572be50d5df4136309d28697e9999b759cfed72cb783974ff2286c95a26',
  1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1);

INSERT INTO `WorkflowStatus` (`ID`, `Workflow Status`, `Color`) VALUES
  (1, 'New', 'LightBlue'), (2, 'Validated', 'LightGreen'), (3, 'Checked', 'Green'),
  (4, 'Modified - waiting check', 'Orange'), (5, 'Deleted', 'LightGray'), (6, 'To Be Verified', 'Yellow');

INSERT INTO `ECADStatus` (`ID`, `ECAD status`, `Color`) VALUES (1, 'Complete', 'LightGreen'), (2, 'Incomplete', 'Orange');

INSERT INTO `MultiSourceStatus` (`ID`, `Multi-source status`, `Color`) VALUES
  (1, 'Single source', 'Yellow'), (2, 'Multi-source', 'LightGreen'), (3, 'All forbidden', 'Red'), (4, 'Unknown', 'LightGray'),
  (5, 'No MPN', 'Orange'), (6, 'Single restricted', 'Orange'), (7, 'Multi restricted', 'Yellow');

INSERT INTO `PurchasingQualityStatus` (`ID`, `Purchasing and quality status`, `Color`) VALUES
  (1, 'Approved', 'LightGreen'), (2, 'Forbidden', 'Red'), (3, 'To be defined', 'LightGray'), (4, 'Restricted', 'Orange');

INSERT INTO `PartType` (`Part Type`) VALUES ('Capacitor'), ('Connector'), ('Diode'), ('IC'), ('Inductor'), ('Resistor'), ('Transistor');

INSERT INTO `Conditioning` (`ID`, `Conditioning`) VALUES (1, 'bulk'), (2, 'reel'), (3, 'tray'), (4, 'tube');

INSERT INTO `TypeMFGOrder` (`ID`, `Type`) VALUES (1, 'PCBA'), (2, 'PCB');

INSERT INTO `Manufacturer` (`ID`, `MFG Name`) VALUES (1, 'Assembly House');

INSERT INTO `MfrName` (`ID`, `Manufacturer Name`, `Distributor`) VALUES (1, 'Vishay', 0), (2, 'Texas Instruments', 0), (3, 'Farnell', 1);

INSERT INTO `Projects` (`Project`) VALUES ('EPDB'), ('');

-- the empty entry of the insert forms' lists (a PN with no case or type, a board with no project, ...): the row whose
-- name is empty, as the lists look it up
INSERT INTO `Case` (`Case`) VALUES ('');
INSERT INTO `PartType` (`Part Type`) VALUES ('');
INSERT INTO `MfrName` (`ID`, `Manufacturer Name`) VALUES (4, NULL);
INSERT INTO `Manufacturer` (`ID`, `MFG Name`) VALUES (2, NULL);
INSERT INTO `Conditioning` (`ID`, `Conditioning`) VALUES (5, NULL);
INSERT INTO `TypeMFGOrder` (`ID`, `Type`) VALUES (3, NULL);

INSERT INTO `PCBAssembly` (`PCB`, `Revision`, `Description`, `Project`, `Designer`, `Path`, `Date Creation`)
VALUES ('JALVEVIK0001_01_01A', '01A', 'First PCBA', 'EPDB', 'admin', 'V:\\EnCours\\JALVEVIK0001_01\\A60\\', '2024-01-01 00:00:00');
