-- EPDB database: the tables and columns that the program and Parameters.JSON name
-- booleans are tinyint(1), the ids that the code unboxes are signed int

CREATE TABLE `Users` (
  `Username` varchar(30) NOT NULL,
  `Password` varchar(128) DEFAULT NULL,
  `WindowsName` varchar(50) DEFAULT NULL,
  `Select` tinyint(1) NOT NULL DEFAULT 1,
  `Update` tinyint(1) NOT NULL DEFAULT 0,
  `Insert` tinyint(1) NOT NULL DEFAULT 0,
  `Delete` tinyint(1) NOT NULL DEFAULT 0,
  `Alter` tinyint(1) NOT NULL DEFAULT 0,
  `Drop` tinyint(1) NOT NULL DEFAULT 0,
  `ExportFile` tinyint(1) NOT NULL DEFAULT 1,
  `AdminPanel` tinyint(1) NOT NULL DEFAULT 0,
  `UserTools` tinyint(1) NOT NULL DEFAULT 0,
  `TableTools` tinyint(1) NOT NULL DEFAULT 0,
  `CryptTools` tinyint(1) NOT NULL DEFAULT 0,
  `ExportTable` tinyint(1) NOT NULL DEFAULT 0,
  `ImportTable` tinyint(1) NOT NULL DEFAULT 0,
  `DeleteStock` tinyint(1) NOT NULL DEFAULT 0,
  `UpdateStock` tinyint(1) NOT NULL DEFAULT 0,
  `InsertStock` tinyint(1) NOT NULL DEFAULT 0,
  `DeleteBOM` tinyint(1) NOT NULL DEFAULT 0,
  `UpdateBOM` tinyint(1) NOT NULL DEFAULT 0,
  `InsertBOM` tinyint(1) NOT NULL DEFAULT 0,
  `Librarian` tinyint(1) NOT NULL DEFAULT 0,
  `PCBA` tinyint(1) NOT NULL DEFAULT 0,
  `ArchiveProtect` tinyint(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`Username`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `DBProperties` (
  `ID` int NOT NULL,
  `LatestVersion` varchar(50) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Log` (
  `N°` int NOT NULL AUTO_INCREMENT,
  `DateLog` datetime DEFAULT NULL,
  `User` varchar(30) DEFAULT NULL,
  `Action` text,
  `Comment1` text, `Comment2` text, `Comment3` text, `Comment4` text,
  `OldComment1` text, `OldComment2` text, `OldComment3` text, `OldComment4` text,
  PRIMARY KEY (`N°`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `LogStock` (
  `N°` int NOT NULL AUTO_INCREMENT,
  `DateLog` datetime DEFAULT NULL,
  `User` varchar(30) DEFAULT NULL,
  `Action` text,
  `Comment1` text, `Comment2` text, `Comment3` text, `Comment4` text,
  `OldComment1` text, `OldComment2` text, `OldComment3` text, `OldComment4` text,
  PRIMARY KEY (`N°`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `LogWorkflow` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `Type` varchar(20) DEFAULT NULL,
  `Reference` varchar(100) DEFAULT NULL,
  `Date` datetime DEFAULT NULL,
  `User` varchar(30) DEFAULT NULL,
  `Comment` text,
  `PreviousStatus` int DEFAULT NULL,
  `NextStatus` int DEFAULT NULL,
  `MPNID` int DEFAULT -1,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `WorkflowStatus` (
  `ID` int NOT NULL,
  `Workflow Status` varchar(50) DEFAULT NULL,
  `Color` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ECADStatus` (
  `ID` int NOT NULL,
  `ECAD status` varchar(50) DEFAULT NULL,
  `Color` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MultiSourceStatus` (
  `ID` int NOT NULL,
  `Multi-source status` varchar(50) DEFAULT NULL,
  `Color` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `PurchasingQualityStatus` (
  `ID` int NOT NULL,
  `Purchasing and quality status` varchar(50) DEFAULT NULL,
  `Color` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `PartType` (
  `Part Type` varchar(100) NOT NULL,
  PRIMARY KEY (`Part Type`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Case` (
  `Case` varchar(100) NOT NULL,
  `Allegro_PCB_Footprint` varchar(255) DEFAULT NULL,
  `ALT_SYMBOLS` varchar(255) DEFAULT NULL,
  `Comment` varchar(255) DEFAULT NULL,
  `Jedec Name` varchar(100) DEFAULT NULL,
  `Pin Number` varchar(20) DEFAULT NULL,
  `Body Size` varchar(50) DEFAULT NULL,
  `Height` varchar(20) DEFAULT NULL,
  `PDF` varchar(255) DEFAULT NULL,
  `PDF2` varchar(255) DEFAULT NULL,
  `PDF3` varchar(255) DEFAULT NULL,
  `Image` varchar(255) DEFAULT NULL,
  `Path` varchar(255) DEFAULT NULL,
  `WorkflowStatus` int NOT NULL DEFAULT 1,
  `WorkflowUser` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`Case`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `PartNumber` (
  `Part Number` varchar(100) NOT NULL,
  `Short Description` varchar(255) DEFAULT NULL,
  `Part Type` varchar(100) DEFAULT NULL,
  `Case` varchar(100) DEFAULT NULL,
  `Value` varchar(100) DEFAULT NULL,
  `Schematic Part` varchar(255) DEFAULT NULL,
  `Rating` varchar(50) DEFAULT NULL,
  `Tolerance` varchar(50) DEFAULT NULL,
  `PCB_Footprint` varchar(255) DEFAULT NULL,
  `ALT_SYMBOLS` varchar(255) DEFAULT NULL,
  `ECAD Status` int DEFAULT 2,
  `Multi-Source Status` int DEFAULT 5,
  `WorkflowStatus` int NOT NULL DEFAULT 1,
  `WorkflowUser` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`Part Number`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MfrName` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `Manufacturer Name` varchar(100) DEFAULT NULL,
  `Distributor` tinyint(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MfrPartNumber` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `Mfr Item No` varchar(100) DEFAULT NULL,
  `Manufacturer Name` int DEFAULT NULL,
  `Comment` varchar(255) DEFAULT NULL,
  `PDF` varchar(255) DEFAULT NULL,
  `PDF2` varchar(255) DEFAULT NULL,
  `PDF3` varchar(255) DEFAULT NULL,
  `Purchasing Status` int DEFAULT NULL,
  `Quality Status (1st Level)` int DEFAULT NULL,
  `Purchasing & Quality Status` int DEFAULT 3,
  `WorkflowStatus` int NOT NULL DEFAULT 1,
  `WorkflowUser` varchar(30) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `PartNumberAssembly` (
  `Part Number` varchar(100) NOT NULL,
  `Mfr Part Number ID` int NOT NULL,
  `Quantity` int DEFAULT NULL,
  `WorkflowStatus` int NOT NULL DEFAULT 1,
  PRIMARY KEY (`Part Number`, `Mfr Part Number ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MatesWith` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `PartNumber1` varchar(100) DEFAULT NULL,
  `PartNumber2` varchar(100) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Projects` (
  `Project` varchar(100) NOT NULL,
  PRIMARY KEY (`Project`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `PCBAssembly` (
  `PCB` varchar(50) NOT NULL,
  `Revision` varchar(10) DEFAULT NULL,
  `Description` varchar(255) DEFAULT NULL,
  `Project` varchar(100) DEFAULT NULL,
  `Designer` varchar(30) DEFAULT NULL,
  `User` varchar(30) DEFAULT NULL,
  `Remarks` text,
  `Path` varchar(255) DEFAULT NULL,
  `Date Creation` datetime DEFAULT NULL,
  `Date Import` datetime DEFAULT NULL,
  `Import OK` tinyint(1) NOT NULL DEFAULT 0,
  `Archived` tinyint(1) NOT NULL DEFAULT 0,
  `Protected` tinyint(1) NOT NULL DEFAULT 0,
  `Schematic PDF` varchar(255) DEFAULT NULL,
  `Layout PDF` varchar(255) DEFAULT NULL,
  `PCB tech file` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`PCB`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `BOM` (
  `BOM ID` int NOT NULL AUTO_INCREMENT,
  `PCB` varchar(50) DEFAULT NULL,
  `Item Number` int DEFAULT NULL,
  `Quantity` int DEFAULT NULL,
  `Value` varchar(100) DEFAULT NULL,
  `Short Description` varchar(255) DEFAULT NULL,
  `Part Number` varchar(100) DEFAULT NULL,
  `Part Reference` varchar(50) DEFAULT NULL,
  `PCB Footprint` varchar(255) DEFAULT NULL,
  `ALT_SYMBOLS` varchar(255) DEFAULT NULL,
  `Comment` varchar(255) DEFAULT NULL,
  `NoExport` tinyint(1) NOT NULL DEFAULT 0,
  `Modified` tinyint(1) NOT NULL DEFAULT 0,
  `Added` tinyint(1) NOT NULL DEFAULT 0,
  `SC_PN` varchar(100) DEFAULT NULL,
  `OldFieldValue` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`BOM ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `TypeMFGOrder` (
  `ID` int NOT NULL,
  `Type` varchar(50) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Manufacturer` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `MFG Name` varchar(100) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MFGorder` (
  `MFG Order` int NOT NULL AUTO_INCREMENT,
  `PCBA` varchar(50) DEFAULT NULL,
  `Date` datetime DEFAULT NULL,
  `Batch` varchar(50) DEFAULT NULL,
  `Boards Qty` int NOT NULL DEFAULT 0,
  `Type` int DEFAULT 1,
  `MFG ID` int DEFAULT NULL,
  `Offer link` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`MFG Order`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `BL` (
  `DN N°` int NOT NULL AUTO_INCREMENT,
  `MFG Order` int DEFAULT NULL,
  `Emission Date` datetime DEFAULT NULL,
  `Sent` tinyint(1) NOT NULL DEFAULT 0,
  `ToPT` tinyint(1) NOT NULL DEFAULT 0,
  `Remark` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`DN N°`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Conditioning` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `Conditioning` varchar(50) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Stock` (
  `ID` int NOT NULL AUTO_INCREMENT,
  `Part Number` varchar(100) NOT NULL,
  `Stock` int NOT NULL DEFAULT 0,
  `Cabinet/Shelf` varchar(50) DEFAULT NULL,
  `Drawer` varchar(50) NOT NULL DEFAULT '',
  `Box` varchar(50) NOT NULL DEFAULT '',
  `Conditioning` int DEFAULT 1,
  `On Order` tinyint(1) NOT NULL DEFAULT 0,
  `Reserved` tinyint(1) NOT NULL DEFAULT 0,
  `Planned Use` int DEFAULT NULL,
  `Remark` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`ID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `BOMorderPT` (
  `N°` int NOT NULL AUTO_INCREMENT,
  `PN` varchar(100) DEFAULT NULL,
  `DN N°` int DEFAULT NULL,
  `Unitary Qty` int NOT NULL DEFAULT 0,
  `Delivered Qty` int NOT NULL DEFAULT 0,
  `Stock ID` int DEFAULT NULL,
  `MovedToPTStockID` int DEFAULT NULL,
  `Remark` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`N°`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `BOMorder` (
  `N°` int NOT NULL AUTO_INCREMENT,
  `DN N°` int DEFAULT NULL,
  `PN` varchar(100) DEFAULT NULL,
  `Unitary Qty` int NOT NULL DEFAULT 0,
  `Delivered Qty` int NOT NULL DEFAULT 0,
  `Stock ID` int DEFAULT NULL,
  `Returned` tinyint(1) NOT NULL DEFAULT 0,
  `SuppliedMFR` tinyint(1) NOT NULL DEFAULT 0,
  `MovedToPT` int DEFAULT 0,
  `Remark` varchar(255) DEFAULT NULL,
  PRIMARY KEY (`N°`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
