-- What a new installation needs to log in and start: the configuration rows that the start reads,
-- one administrator (login "admin", password "admin": PASSWORD holds the SHA-256 of the password,
-- lowercase hex), the counters, and the explorer's root with one project level (its project and a document folder) and Smart Folders.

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

-- Document states (Document.DocumentStatus) that the explorer's document list joins to (checked out is FILE_INDEX.COUT_BY, not a state).
INSERT INTO DOC_STATUS_MSTR (DOC_STATUS_ID, DOC_STATUS_DESC) VALUES (0, 'In Work'), (3, 'Released'), (4, 'Obsolete');

-- One revision series for the levels' documents: internal revision n shows as n.
INSERT INTO REV_SERIES_HDR_MST (REV_SERIES_ID, DESCR) VALUES (1, 'Numeric');
INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES
  (1, 0, '0'), (1, 1, '1'), (1, 2, '2'), (1, 3, '3'), (1, 4, '4'), (1, 5, '5'), (1, 6, '6'), (1, 7, '7'), (1, 8, '8'), (1, 9, '9');

-- The root of the explorer's tree, My Desktop (GENO_KEY 1, OBJECT -1: no module of its own; Home and the address "My Desktop"
-- go to it): the modules' levels are its children, which Hide Module and Unhide Modules act on. It has no path strings, so
-- the modules' paths start with their own codes.
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION) VALUES (1, NULL, -1, 0, 'My Desktop', 'My Desktop');

-- One project level (GENO_KEY 4, document genealogy, OBJECT 0 = Enumerators.Objects.Document) with one folder.
-- The path strings follow the procedure UPDATE_OBJ_GENO_STR (levels joined by "-->").
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING,
  GEN_STR_DISP_STYLE_CODE, GEN_STR_DISP_STYLE_DESCR, GEN_STR_DISP_STYLE_CODE_DESCR, GEN_STR_DISP_STYLE_DESCR_CODE, LVL_STR_CODE_DESC, LVL_STR_DESC_CODE)
  VALUES (4, 1, 0, 1, 'PRJ', 'Project', 'PRJ', 'PRJ', 'Project', 'PRJ - Project', 'Project - PRJ', 'PRJ - Project', 'Project - PRJ'),
         (2, 4, 0, 2, 'DOC', 'Documents', 'PRJ-->DOC', 'PRJ-->DOC', 'Project-->Documents', 'PRJ - Project-->DOC - Documents',
          'Project - PRJ-->Documents - DOC', 'DOC - Documents', 'Documents - DOC');
INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, START_WORKFLOW, ADD_AS_RELEASED, INC_REV_NO_ON_REPLACE)
  VALUES (4, 0, 1, 0, 0, 0), (2, 0, 1, 0, 0, 0);
-- The project level's project (ORDER_MASTER.GENO_KEY links it): what is added under the level belongs to it. The administrator
-- is its member (ORDER_RESOURCES). PROJECT_ENQUIRY 0: a project, not an enquiry.
INSERT INTO ORDER_MASTER (ORDER_ID, ORDER_NO, ORDER_DESCRIPTION, ORDER_SHORT_DESCRIPTION, GENO_KEY, ORDER_VIEW_ALL_RESOURCES, PROJECT_ENQUIRY)
  VALUES (1, 'PRJ', 'Project', 'Project', 4, 0, 0);
INSERT INTO ORDER_RESOURCES (LOGIN_NAME, ORDER_ID) VALUES ('admin', 1);

-- The Reports module's level (GENO_KEY 7, OBJECT 16 = Enumerators.Objects.ReportView): it lists the report views that the
-- Reports module makes (REPORT_CONFIG_VIEW). A level made in the Level Manager takes its parent's OBJECT, so only the seed makes it.
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING,
  GEN_STR_DISP_STYLE_CODE, GEN_STR_DISP_STYLE_DESCR, GEN_STR_DISP_STYLE_CODE_DESCR, GEN_STR_DISP_STYLE_DESCR_CODE, LVL_STR_CODE_DESC, LVL_STR_DESC_CODE)
  VALUES (7, 1, 16, 1, 'RPT', 'Reports', 'RPT', 'RPT', 'Reports', 'RPT - Reports', 'Reports - RPT', 'RPT - Reports', 'Reports - RPT');

-- The root of the personal ("smart") folders (OBJECT 27 = Enumerators.Objects.PersonalFolder: the explorer gives it the
-- personal-folder menu, whose Add Folder makes the first folder); folder ids (SYS_COUNTERS.NEXT_FOLDER_ID) start above the levels' GENO_KEYs.
-- It is no module: it stands at the top of the tree beside My Desktop (PARENT_GENO_KEY 0), where rename takes its folders as root folders.
INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING,
  GEN_STR_DISP_STYLE_CODE, GEN_STR_DISP_STYLE_DESCR, GEN_STR_DISP_STYLE_CODE_DESCR, GEN_STR_DISP_STYLE_DESCR_CODE, LVL_STR_CODE_DESC, LVL_STR_DESC_CODE)
  VALUES (3, 0, 27, 1, 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders', 'Smart Folders');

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
  (3, 0, 'In Work', 0), (3, 0, 'Released', 3), (3, 0, 'Obsolete', 4);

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

-- Message texts (WMsg.MsgManager.GetMessage reads them by MESSAGE_ID; frmMain caches them in MessageMap.xml): one per id
-- that the program uses, written from what the calling code does there. A text that the code continues with a value
-- (an error text, a name, a number) ends where that value follows, its trailing space included.
INSERT INTO LOC_MESSAGE_MASTER (MESSAGE_ID, MESSAGE) VALUES
  ('M_1080', 'Checking for updates failed: '),
  ('M_1084', 'The dropped items belong to different documents. Drop one document at a time.'),
  ('M_1179', 'The operation could not be completed.'),
  ('M_1213', 'The selected item is a '),
  ('M_1258', 'The BOM details could not be opened.'),
  ('M_1259', 'The BOM groups could not be searched.'),
  ('M_1260', 'The BOMs could not be loaded.'),
  ('M_1261', 'The BOM usage could not be searched.'),
  ('M_1262', 'The factory order could not be opened.'),
  ('M_1263', 'The item could not be searched or opened.'),
  ('M_1264', 'The model could not be linked with a part.'),
  ('M_1265', 'The task details could not be opened.'),
  ('M_1266', 'The task details could not be opened.'),
  ('M_1331', 'The BOM details could not be read.'),
  ('M_1332', 'The BOM was not found.'),
  ('M_1337', 'The database connection mode is not known.'),
  ('M_1402', 'The item no longer exists.'),
  ('M_1421', 'The read status could not be updated: '),
  ('M_1449', 'The tour could not be started: '),
  ('M_1468', 'The folder is no longer published to anyone.'),
  ('M_1469', 'Select users other than yourself to publish the folder to.'),
  ('M_1523', 'The document number is not valid.'),
  ('M_1529', 'The system criteria could not be read.'),
  ('M_1641', 'The rule could not be processed: '),
  ('M_1653', 'The document''s file was not found, so it cannot be checked out.'),
  ('M_1671', 'The updater could not be started.'),
  ('M_17125', 'Select a task first.'),
  ('M_17198', 'The documents concerned are listed below.'),
  ('M_1728', 'Change requests can be fast-tracked only when they require a part.'),
  ('M_17328', 'The selected documents must have the same direction and belong to the same project.'),
  ('M_17329', 'You have no right to manage this published folder.'),
  ('M_17333', 'A folder with this name already exists here.'),
  ('M_17397', 'A value in the rule does not match the type of its field.'),
  ('M_17419', 'A rule cannot be combined with this system criterion. Clear one of them.'),
  ('M_17425', 'You have no right to view this item.'),
  ('M_17529', 'A comment file cannot be opened for commenting.'),
  ('M_17530', 'The selection holds comment files, which cannot be opened for commenting.'),
  ('M_1765', 'Enter a folder name.'),
  ('M_1766', 'The folder name can be at most 300 characters long.'),
  ('M_1823', 'The help file could not be opened.'),
  ('M_1894', 'The server address in WrenchConfig.xml is empty.'),
  ('M_19', 'levels have been pasted.'),
  ('M_2048', 'The document''s revision is not in the revision series of the target level.'),
  ('M_2084', 'Change requests can be created only for documents and parts.'),
  ('M_2157', 'The part has been revised.'),
  ('M_218', 'do you want to remove this level and its sub-levels?'),
  ('M_2189', 'No users were selected.'),
  ('M_2241', 'Some of the program''s components are missing. The updater will now start.'),
  ('M_2395', 'There are no items to remove.'),
  ('M_2406', 'The items could not be sorted by their last change.'),
  ('M_2587', 'Select at least one item.'),
  ('M_2593', 'This folder cannot be published.'),
  ('M_2639', 'Select only one '),
  ('M_2666', 'Select only one item.'),
  ('M_27', 'No minutes of meeting are linked to this item.'),
  ('M_2761', 'Select an item to pin.'),
  ('M_2766', 'No item is selected.'),
  ('M_2815', 'Select an item first.'),
  ('M_2871', 'Only one item can be used at a time.'),
  ('M_2928', 'The rule has no conditions.'),
  ('M_303', 'Do you want to revise this part?'),
  ('M_3141', 'The report has been deleted.'),
  ('M_3166', 'Set a project revision series for this level before adding the first project.'),
  ('M_3194', 'The inherited properties have been saved.'),
  ('M_3421', 'This mail has already been added.'),
  ('M_3479', 'The work breakdown structure was not found.'),
  ('M_3525', 'The program could not start. The updater will now start to bring its components up to date.'),
  ('M_3547', 'Only regular documents can be replied to.'),
  ('M_3633', 'The specter has been created.'),
  ('M_3643', 'The program file was not found in the program folder.'),
  ('M_3783', 'The document of this attachment is already checked out.'),
  ('M_3784', 'The document of this attachment is not checked out.'),
  ('M_381', 'The target level needs a project, and this document has none.'),
  ('M_3877', 'The reply cannot be one of the selected documents.'),
  ('M_3901', 'The document is not checked out.'),
  ('M_3920', 'The folder''s publish list has been saved.'),
  ('M_3921', 'The document carries an external transmittal number or date. Do you want to clear them and paste it?'),
  ('M_3936', 'The task has been revised. Its files have been marked invalid.'),
  ('M_3958', 'The document is already checked out.'),
  ('M_3959', 'The document is not checked out.'),
  ('M_4012', 'There are no levels to show.'),
  ('M_4017', 'No records were found.'),
  ('M_4022', 'There is no personal folder for this kind of item.'),
  ('M_4048', 'The document could not be sent.'),
  ('M_4093', 'No workflow is assigned to this document.'),
  ('M_4304', 'Select a mail in the mail program first.'),
  ('M_4349', 'The background work could not be started: '),
  ('M_4387', 'The updater was not found in the program folder.'),
  ('M_4398', 'The document is not pending for routing.'),
  ('M_4662', 'You have no right to add files to this level.'),
  ('M_4678', 'The document''s specter could not be copied.'),
  ('M_475', 'A checked-out document cannot be sent on a transmittal.'),
  ('M_4805', 'You have no right to revise this part.'),
  ('M_4811', 'You have no right to view this BOM.'),
  ('M_4812', 'You have no right to view this BOM.'),
  ('M_4813', 'You have no right to view this BOM.'),
  ('M_4816', 'You have no right to view the part of this BOM ('),
  ('M_4858', 'Only administrators can open the custom reports.'),
  ('M_4905', 'You have no right to publish this folder.'),
  ('M_4926', 'Files and folders cannot be dropped together.'),
  ('M_4966', 'Specified value is already existing. Please enter a new value and try again.'),
  ('M_499', 'A folder with this name already exists.'),
  ('M_5795', 'The session could not be restored: '),
  ('M_5909', 'The background work could not be prepared: '),
  ('M_592', 'A comment is required to revise.'),
  ('M_5988', 'The document update could not be prepared.'),
  ('M_600', 'WrenchConfig.xml was not found in the program folder.'),
  ('M_6002', 'The document''s details could not be read.'),
  ('M_6024', 'The outbox could not be prepared: '),
  ('M_604', 'The server address could not be read from WrenchConfig.xml.'),
  ('M_6064', 'The part that owns this BOM was not found.'),
  ('M_607', 'The program reaches its database through the application server.'),
  ('M_61', 'Select a regular document.'),
  ('M_6116', 'The folder''s rule could not be loaded.'),
  ('M_6185', 'This revision of the document no longer exists.'),
  ('M_6192', 'The workflow could not be assigned.'),
  ('M_6221', 'Enter a value for every condition of the rule.'),
  ('M_643', 'The Sent To condition can be used only once in a rule.'),
  ('M_645', 'The Sent To condition can be used only once in a rule.'),
  ('M_6607', 'Assigning the workflow was cancelled.'),
  ('M_6609', 'Assigning the workflow was cancelled.'),
  ('M_6680', 'Select at least one document.'),
  ('M_6684', 'Select only one document.'),
  ('M_68', 'Do you want to see the details?'),
  ('M_6904', 'A shortcut to '),
  ('M_7080', 'You are not in the active stage of this item''s workflow.'),
  ('M_711', 'The program connects to its database directly.'),
  ('M_7148', 'No workflow was found.'),
  ('M_7233', 'The updater could not be brought up to date: '),
  ('M_7235', 'Version.xml was not found in the program folder.'),
  ('M_7387', 'A condition of the rule has no value.'),
  ('M_7391', 'Version.xml was not found in the program folder.'),
  ('M_7392', 'Version.xml was not found in the program folder.'),
  ('M_7649', 'The maximum number of levels has been reached.'),
  ('M_7692', 'The part has dependencies. Do you want to see them?'),
  ('M_7803', 'The database is not up to date. Do you want to upgrade it now?'),
  ('M_7810', 'Some items could not be routed. Press OK to see them.'),
  ('M_7869', 'The project''s details could not be read.'),
  ('M_7932', 'You could not be authenticated. The program will close.'),
  ('M_7942', 'Warning'),
  ('M_7943', 'Error'),
  ('M_7944', 'Reassign'),
  ('M_8007', 'Some documents could not be converted here. A request has been raised on the server for them.'),
  ('M_8075', 'The rule has been saved.'),
  ('M_8076', 'Failed to '),
  ('M_8084', 'Do you want to delete the shortcut?'),
  ('M_8091', 'The documents have already been routed. Select pending documents.'),
  ('M_8092', 'Documents and task documents cannot be routed together.'),
  ('M_8094', 'None of the selected documents could be processed.'),
  ('M_8119', 'The folder was not found in the explorer.'),
  ('M_814', 'The document has been added.'),
  ('M_817', 'Files can be added only to a level without sub-levels.'),
  ('M_818', 'Files cannot be added to this level.'),
  ('M_825', 'A workflow has been assigned to the document.'),
  ('M_834', 'The document has been removed.'),
  ('M_84', 'The updater could not be started.'),
  ('M_870', 'Drop the item onto a personal folder.'),
  ('M_871', 'Documents can be dropped only onto a level without sub-levels.'),
  ('M_9029', 'Drag a column here to hide it.'),
  ('M_9099', 'The document no longer exists.'),
  ('M_9101', 'Specters are not enabled for the level '),
  ('M_9102', '. Enable them in the level''s settings.'),
  ('M_9164', 'You have no right to manage levels here.'),
  ('M_9235', 'The level holds items, so it cannot be removed.'),
  ('M_9236', 'The level is used by tasks, so it cannot be removed.'),
  ('M_9237', 'The level is used by task templates, so it cannot be removed.'),
  ('M_9252', 'The server''s vault path is not set. '),
  ('M_9255', 'There is nothing to route: you are not in the active stage of the selected items.'),
  ('M_9299', 'The rule has been saved and applied to the subfolders.'),
  ('M_9300', 'The rule has been saved, but it could not be applied to some subfolders.'),
  ('M_9301', 'The rule has been saved, but applying it to the subfolders failed.'),
  ('M_9302', 'Subfolders the rule was not applied to'),
  ('M_9341', 'The target folder is of another kind. '),
  ('M_9342', 'Drop the item onto a folder of the same kind.'),
  ('M_9396', 'The external address for download links is not set.'),
  ('M_9437', 'The shortcut has been created.'),
  ('M_9488', 'Do you want to delete the web link?'),
  ('M_9491', 'Links could not be created for these documents'),
  ('M_9521', 'Select documents of one project only.'),
  ('M_9526', 'has shared document links with you.');
