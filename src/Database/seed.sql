-- What a new installation needs to log in and start: the configuration rows that the start reads,
-- one administrator (login "admin", password "admin": PASSWORD holds the SHA-256 of the password,
-- lowercase hex), the counters, and one project level with a document folder for the explorer.

-- This server (SERVER_URL "local://Server": the folder Server beside the program) and the database.
-- DB_VERSION is the program's version without its last part (frmMain.CheckDatabaseVersion).
INSERT INTO SERVER_MST (SERVER_ID, SERVER_URL, EXT_SERVER_URL, SERVER_VAULT_PATH, DB_VERSION) VALUES (1, 'local://Server', 'local://Server', 'Vault', '1.0');
INSERT INTO SYS_CONFIG (ORGANISATION_NAME, DB_VERSION, DB_TYPE, NATIVE_SERVER_ID, LOCALIZATION_INDEX_VERSION, MESSAGE_INDEX_VERSION,
  ALLOW_SEL_CONNECTION, DECIMAL_FOR_PERCENTAG_VALUES, USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES, GUEST_USER_LOGIN_NAME)
  VALUES ('', '1.0', 'SQL_SERVER', 1, 1, 1, 0, 2, 0, NULL);

-- Optional modules are not integrated in a new installation.
INSERT INTO CONFIG_INTEGRATION (INTEGRATE_PART, INTEGRATE_BOM, INTEGRATE_CBS, INTEGRATE_BLOG, INTEGRATE_DASHBOARD, INTEGRATE_FACTORYORDER,
  INTEGRATE_PDFVIEWER, CONTENT_SEARCH, INTEGRATE_WRENCH_DRIVE) VALUES (0, 0, 0, 0, 0, 0, 0, 0, 0);
INSERT INTO CONFIG_WBS (UPDATE_WBS_PERCENTAGE_ON_LOAD) VALUES (0);
INSERT INTO CONFIG_DOC (NEXT_BATCH_ID, PROMPT_MAIL_CHOICE) VALUES (1, 0);
INSERT INTO CONFIG_MAIL (ALLOW_INTERNAL_MAIL, ALLOW_EXTERNAL_MAIL, ALLOW_SMS) VALUES (1, 0, 0);
INSERT INTO CONFIG_CR (IS_CR_REQ_PART) VALUES (0);
INSERT INTO CONFIG_GENO (CACHE_DIRTY) VALUES (0);
INSERT INTO CONFIG_WS (EVW_DOC) VALUES (NULL);

-- Tools.GetNextID counters: one row, a column per counter, holding the next id.
INSERT INTO SYS_COUNTERS (NEXT_FOLDER_ID, NEXT_MENU_ID, NEXT_PF_ARC_CACHE_ID, NEXT_PF_ARC_EXL_FLD_ID) VALUES (100000, 1, 1, 1);

-- The client's components that this server knows (the start compares them with Version.xml).
INSERT INTO VERSION_INDEX (VI_ID, VI_COMPONENT, VI_VERSION, FILE_VERSION, FILE_TYPE, VI_IS_ESSENTIAL, VI_TARGET_PATH, VI_VAULT_PATH, IS_COMPONENT) VALUES
  (1, 'Shared.dll', 1, '', 2, 1, '', '', 0), (2, 'ServerCore.dll', 1, '', 2, 1, '', '', 0), (3, 'Nucleus_GateWay.dll', 1, '', 2, 1, '', '', 0),
  (4, 'DevExpress.Stub.dll', 1, '', 2, 1, '', '', 0), (5, 'Modules.Stub.dll', 1, '', 2, 1, '', '', 0),
  (6, 'SpreadsheetGear.Stub.dll', 1, '', 2, 1, '', '', 0), (7, 'EPPlus.dll', 1, '', 2, 1, '', '', 0);

-- The administrator.
INSERT INTO USER_MSTR (USER_ID, LOGIN_NAME, USER_NAME, PASSWORD, TEMP_PASSWORD, POP_MSG, MESSAGE_TO_POP, HIDE_WELCOME_SCREEN,
  DESKTOP_VIEW_STYLE, EXPLORER_SHOWCONTENT, ALLOW_EXTERNAL_MAIL, ALLOW_SMS, USE_COMMA_SEPERATD_FOR_NUMERIC_VALUES)
  VALUES (1, 'admin', 'Administrator', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', NULL, 0, NULL, 0, 0, 0, 0, 0, 0);

-- The administrator is a member of the administrators' group (WSecurity's admin check); group codes are numbers
-- (the user log report and the publish dialog read them as such).
INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES ('1', 'Administrators');
INSERT INTO USERS_IN_GROUP (GROUP_CODE, LOGIN_NAME) VALUES ('1', 'admin');

-- Document states (Document.DocumentStatus) that the explorer's document list joins to.
INSERT INTO DOC_STATUS_MSTR (DOC_STATUS_ID, DOC_STATUS_DESC) VALUES (1, 'Checked In'), (2, 'Checked Out'), (3, 'Released'), (4, 'Obsolete');

-- One revision series for the levels' documents: internal revision n shows as n.
INSERT INTO REV_SERIES_HDR_MST (REV_SERIES_ID, DESCR) VALUES (1, 'Numeric');
INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES
  (1, 0, '0'), (1, 1, '1'), (1, 2, '2'), (1, 3, '3'), (1, 4, '4'), (1, 5, '5'), (1, 6, '6'), (1, 7, '7'), (1, 8, '8'), (1, 9, '9');

-- One project level (document genealogy, OBJECT 0 = Enumerators.Objects.Document) with one folder.
-- The path strings follow the procedure UPDATE_OBJ_GENO_STR (levels joined by "-->").
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING,
  GEN_STR_DISP_STYLE_CODE, GEN_STR_DISP_STYLE_DESCR, GEN_STR_DISP_STYLE_CODE_DESCR, GEN_STR_DISP_STYLE_DESCR_CODE, LVL_STR_CODE_DESC, LVL_STR_DESC_CODE)
  VALUES (1, NULL, 0, 1, 'PRJ', 'Project', 'PRJ', 'PRJ', 'Project', 'PRJ - Project', 'Project - PRJ', 'PRJ - Project', 'Project - PRJ'),
         (2, 1, 0, 2, 'DOC', 'Documents', 'PRJ-->DOC', 'PRJ-->DOC', 'Project-->Documents', 'PRJ - Project-->DOC - Documents',
          'Project - PRJ-->Documents - DOC', 'DOC - Documents', 'Documents - DOC');
INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, START_WORKFLOW, ADD_AS_RELEASED, INC_REV_NO_ON_REPLACE)
  VALUES (1, 0, 1, 0, 0, 0), (2, 0, 1, 0, 0, 0);

-- The root of the personal ("smart") folders (OBJECT 27 = Enumerators.Objects.PersonalFolder: the explorer gives it the
-- personal-folder menu, whose Add Folder makes the first folder); folder ids (SYS_COUNTERS.NEXT_FOLDER_ID) start above the levels' GENO_KEYs.
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING,
  GEN_STR_DISP_STYLE_CODE, GEN_STR_DISP_STYLE_DESCR, GEN_STR_DISP_STYLE_CODE_DESCR, GEN_STR_DISP_STYLE_DESCR_CODE, LVL_STR_CODE_DESC, LVL_STR_DESC_CODE)
  VALUES (3, NULL, 27, 1, 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders');

-- The default document menu of the explorer's grid (cmnuProjs): its items, in the order of the menu.
INSERT INTO FORM_MENU_MSTR (MENU_ID, LOGIN_NAME, FORM_NAME, MENU_NAME, OBJECT, PROJECT) VALUES (1, 'WRENCH', 'frmWrenchExplorer', 'cmnuProjs', 2, 'FrameWork');
INSERT INTO MENU_ITEM_DETAILS (MENU_ID, MENU_ITEM_NAME, VISIBLE, SL_NO, MENU_ORDER, IS_DENIED) VALUES
  (1, 'View', 1, 0, 0, 0),
  (1, 'Open With', 1, 1, 1, 0),
  (1, 'Show Details', 1, 2, 2, 0),
  (1, 'Properties', 1, 3, 3, 0),
  (1, 'Separator 1', 1, 4, 4, 0),
  (1, 'New', 1, 5, 5, 0),
  (1, 'Add Reply', 1, 6, 6, 0),
  (1, 'Fetch Mail', 1, 7, 7, 0),
  (1, 'Check Out', 1, 8, 8, 0),
  (1, 'Check In', 1, 9, 9, 0),
  (1, 'Copy Out', 1, 10, 10, 0),
  (1, 'Replace', 1, 11, 11, 0),
  (1, 'Release', 1, 12, 12, 0),
  (1, 'Update Document Details', 1, 13, 13, 0),
  (1, 'Separator 2', 1, 14, 14, 0),
  (1, 'Cut', 1, 15, 15, 0),
  (1, 'Copy', 1, 16, 16, 0),
  (1, 'Paste', 1, 17, 17, 0),
  (1, 'Remove', 1, 18, 18, 0),
  (1, 'Remove From Smart Folder', 1, 19, 19, 0),
  (1, 'Separator 3', 1, 20, 20, 0),
  (1, 'Print', 1, 21, 21, 0),
  (1, 'Send Mail', 1, 22, 22, 0),
  (1, 'Send Notification', 1, 23, 23, 0),
  (1, 'Send', 1, 24, 24, 0),
  (1, 'Send To', 1, 25, 25, 0),
  (1, 'Attachments', 1, 26, 26, 0),
  (1, 'Create Transmittal', 1, 27, 27, 0),
  (1, 'Show Doc Workflow', 1, 28, 28, 0),
  (1, 'Assign Workflow', 1, 29, 29, 0),
  (1, 'Re-assign', 1, 30, 30, 0),
  (1, 'Add Reference', 1, 31, 31, 0),
  (1, 'Open for Commenting', 1, 32, 32, 0),
  (1, 'Cancel Commenting/Review', 1, 33, 33, 0),
  (1, 'Attach Comments', 1, 34, 34, 0),
  (1, 'View Comments', 1, 35, 35, 0),
  (1, 'Copy Out Comments', 1, 36, 36, 0),
  (1, 'Bulk Copy Out', 0, 37, 37, 0),
  (1, 'Create Specter', 1, 38, 38, 0),
  (1, 'Bulk Client Comments', 1, 39, 39, 0),
  (1, 'Create Web Link', 1, 40, 40, 0),
  (1, 'Update Approval Status Code', 1, 41, 41, 0),
  (1, 'Update Internal Response', 1, 42, 42, 0),
  (1, 'Open Checked-out File', 1, 43, 43, 0),
  (1, 'Refresh', 1, 44, 44, 0),
  (1, 'Separator 4', 1, 45, 45, 0),
  (1, 'Hide in WrenchENT', 0, 46, 46, 0),
  (1, 'Arrange Icons By', 0, 47, 47, 0);

-- Fields a document folder rule (frmCreateRuleExplorer) offers, as the rule SQL names them (DOC_INFO.<column>);
-- FIELD_TYPE 0 text, 2 date, 3 list (values in EXPLORER_RULE_FIELDS_LOV).
INSERT INTO EXPLORER_RULE_FIELDS (FIELD_ID, OBJECT_TYPE, CONFIG_OBJECT, DESCRIPTION, TABLE_NAME, TABLE_ALIAS, FIELD_NAME, FIELD_TYPE) VALUES
  (1, 0, 0, 'Document Number', 'DOC_INFO', 'DOC_INFO', 'DOC_NO', 0),
  (2, 0, 0, 'Description', 'DOC_INFO', 'DOC_INFO', 'DOC_DESCRIPTION', 0),
  (3, 0, 0, 'Status', 'DOC_INFO', 'DOC_INFO', 'DOC_STATUS', 3),
  (4, 0, 0, 'Created By', 'DOC_INFO', 'DOC_INFO', 'CREATED_BY', 0),
  (5, 0, 0, 'Created On', 'DOC_INFO', 'DOC_INFO', 'CREATED_ON', 2);
INSERT INTO EXPLORER_RULE_FIELDS_LOV (FIELD_ID, OBJECT_TYPE, LOV_VALUE, LOV_INT_VALUE) VALUES
  (3, 0, 'Checked In', 1), (3, 0, 'Checked Out', 2), (3, 0, 'Released', 3), (3, 0, 'Obsolete', 4);

-- Document properties a personal folder can hand on to documents added into it (frmInheritRule).
INSERT INTO OBJECT_FIELD_MSTR (CUSTOMIZE_OBJECT, FIELD_NAME, FIELD_DESCRIPTION, DATA_TYPE, GROUP_ID, IS_CORRESPONDENCE, IS_MANDATORY, DOC_BASIC, CORR_BASIC) VALUES
  (0, 'DOC_DESCRIPTION', 'Description', 0, 1, 0, 0, 1, 0),
  (0, 'CLIENT_DOC_NO', 'Client Document No', 0, 1, 0, 0, 1, 0),
  (0, 'VENDOR_DOC_NO', 'Vendor Document No', 0, 1, 0, 0, 1, 0),
  (0, 'GENO_KEY', 'Genealogy', 0, 1, 0, 0, 1, 0);
INSERT INTO OBJECT_GENO_GROUP (GROUP_ID, GROUP_DESCRIPTION) VALUES (1, 'General');

-- The document properties offered as columns (the archive's Excel index, frmPersonalFolderArchive): the five fixed ones and others.
INSERT INTO DOC_PROPERTIES_DISPLAY (FIELD_NAME, FIELD_DESC, GROUP_SEQUENCE, IS_FOR_CORRESPONDENCE, IS_LOV, IS_VISIBLE, SORT_NO) VALUES
  ('DOC_NO', 'Document Number', 1, 0, 0, 1, 1), ('DOC_DESCRIPTION', 'Description', 1, 0, 0, 1, 2), ('REV_NO_VALUE', 'Revision', 1, 0, 0, 1, 3),
  ('SHEET_NO', 'Sheet Number', 1, 0, 0, 1, 4), ('ORDER_ID', 'Project', 1, 0, 1, 1, 5), ('CLIENT_DOC_NO', 'Client Document No', 2, 0, 0, 1, 6),
  ('VENDOR_DOC_NO', 'Vendor Document No', 2, 0, 0, 1, 7), ('CREATED_BY', 'Created By', 3, 0, 0, 1, 8);

-- The web link mail's subject after the sender's name (cInterfaceImpl.CreateAtomDownloadLink).
INSERT INTO LOC_MESSAGE_MASTER (MESSAGE_ID, MESSAGE) VALUES ('M_9526', 'has sent you a link to documents');
