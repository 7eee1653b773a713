using System;
using System.IO;
using System.Linq;
using ServerCore;
using Xunit;

namespace WrenchENT.Tests
{
    /// <summary>The server replacement (stubs/ServerCore): the program's T-SQL run on SQLite, procedures, vault.</summary>
    public class ServerTests
    {
        /// <summary>
        /// Statements taken from src/*.cs (values filled in), run on a fresh database after the setup rows.
        /// Entries split at "\nGO\n" are sent as one GetData batch; every result with columns is rendered, " / " between them.
        /// </summary>
        [Theory]
        // TOP n with ORDER BY ... DESC, N'..' (frmMain.2.cs, the pop-up message)
        [InlineData("INSERT INTO MESSAGE_QUEUE (MESSAGE_ID,SUBJECT,POPUP_MESSAGE,POPUP_STATUS,LOGIN_NAME,DISPLAY_MODE) VALUES (1,'a','x',0,'admin',0),(2,'b','y',0,'admin',0),(3,'c','z',1,'admin',0),(4,'d','w',0,'bob',0)",
            "SELECT TOP 1 MESSAGE_ID,SUBJECT,POPUP_MESSAGE FROM MESSAGE_QUEUE WHERE POPUP_STATUS=0 AND LOGIN_NAME=N'admin' AND DISPLAY_MODE=0 ORDER BY MESSAGE_ID DESC",
            "2;b;y")]
        // dbo. names (frmWrenchExplorer.25.cs, a level's custom properties)
        [InlineData("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID,CHAR_NAME,TABLE_ID,DATA_TYPE,LOV_TYPE) VALUES (1,'Colour',0,1,0),(2,'Size',0,2,0); INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CHAR_ID,CLASS_ID) VALUES (1,9),(2,8); INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (CLASS_ID,OBJ_TYPE,OBJ_TYPE_ID) VALUES (9,0,2),(8,0,1); INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK VALUES (1,'CHAR_1',0),(2,'CHAR_2',0)",
            " SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID,CCM.TABLE_ID,CCM.DATA_TYPE,CCM.LOV_TYPE FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 WHERE (COTCL.OBJ_TYPE = 0 AND COTCL.OBJ_TYPE_ID = 2)",
            "Colour;CHAR_1;1;0;1;0")]
        // SUBSTRING((SELECT ', '+col ... FOR XML PATH('')),3,n) lists, a keyword alias [TO] (FrameworkTools.cs, transmittals)
        [InlineData("INSERT INTO TRANSMITTAL_MST (TRANS_ID) VALUES (5),(6); INSERT INTO TRANS_TO_CC_DL_DET (TRANS_ID,TO_CC_DL,USER_ID) VALUES (5,0,'bob'),(5,0,'amy'),(5,1,'cat'),(6,2,'dan')",
            "SELECT TM.TRANS_ID AS ITEM_ID, SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID)  FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 0 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS [TO],  SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID)  FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 1 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS CC FROM TRANSMITTAL_MST TM ORDER BY TM.TRANS_ID",
            "5;amy, bob;cat|6;;")]
        // STUFF((SELECT ','+col ... FOR XML PATH('')),1,1,'') (FrameworkTools.cs, the stage's resources)
        [InlineData("INSERT INTO WF_RUN (RUN_ID) VALUES (3); INSERT INTO WF_RUN_STAGE_STATUS (RUN_ID,STAGE_ID,STATUS) VALUES (3,8,0); INSERT INTO WF_RUN_STAGE_RES_LIST (RUN_ID,STAGE_ID,LOGIN_NAME) VALUES (3,8,'zoe'),(3,8,'al'),(4,8,'xx')",
            "SELECT WFRSS.STAGE_ID, STUFF((SELECT (','+ WFRRL.LOGIN_NAME)  FROM WF_RUN_STAGE_RES_LIST WFRRL WHERE WFRRL.STAGE_ID=WFRSS.STAGE_ID AND WFRRL.RUN_ID =  WF_RUN_TD.RUN_ID ORDER BY WFRRL.LOGIN_NAME FOR XML PATH ('')),1,1,'') AS CURRENT_STAGE_RESOURCES FROM WF_RUN WF_RUN_TD LEFT JOIN WF_RUN_STAGE_STATUS WFRSS ON WF_RUN_TD.RUN_ID=WFRSS.RUN_ID AND WFRSS.STATUS=0",
            "8;al,zoe")]
        // OUTER APPLY (SELECT TOP 1 ... ORDER BY ... DESC) X, CONVERT(DATETIME,CONVERT(VARCHAR,d,106)) drops the time (FrameworkTools.cs, documents)
        [InlineData("INSERT INTO DOC_INFO (IDOC_ID) VALUES (1),(2); INSERT INTO TRANSMITTAL_MST (TRANS_ID,TRANS_REF_NO,CREATED_ON) VALUES (10,'T-10','2026-12-01 09:30:00'),(11,'T-11','2026-12-05 17:45:00'); INSERT INTO TRANS_DOC_DET (TRANS_ID,IDOC_ID) VALUES (10,1),(11,1)",
            "SELECT DOC_INFO.IDOC_ID, TRANSMITTAL_DETIALS.TRANS_REF_NO_CT, TRANSMITTAL_DETIALS.CREATED_ON_CT FROM DOC_INFO OUTER APPLY (SELECT TOP 1 TM.TRANS_REF_NO AS TRANS_REF_NO_CT, CONVERT(DATETIME,CONVERT(VARCHAR,TM.CREATED_ON,106))  AS CREATED_ON_CT,  CONVERT(DATETIME,CONVERT(VARCHAR,TM.RELEASED_ON,106)) AS RELEASED_ON_CT, TM.TRANS_TYPE_CODE AS TRANS_TYPE_CODE_CT  FROM TRANS_DOC_DET TDD LEFT OUTER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDD.TRANS_ID  WHERE TDD.IDOC_ID = DOC_INFO.IDOC_ID  ORDER BY TM.CREATED_ON DESC ) AS TRANSMITTAL_DETIALS ORDER BY DOC_INFO.IDOC_ID",
            "1;T-11;2026-12-05 00:00:00|2;;")]
        // OUTER APPLY(...)MCM with ISNULL(MCM.col, other) (frmWrenchExplorer.8.cs, routing comments)
        [InlineData("INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID,ROUTING_COMMENTS,ROUTING_COMMENTS_ID,SENT_TO,STATUS) VALUES (1,'short',7,'admin',0),(2,'plain',NULL,'admin',0); INSERT INTO MESSAGE_CONTENT_MASTER VALUES ('long text',7)",
            "SELECT WFRH.ROUTING_ID, ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS FROM WF_RUN_ROUTING_HISTORY WFRH  OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID\t)MCM WHERE WFRH.SENT_TO = N'admin' AND WFRH.STATUS = 0 ORDER BY WFRH.ROUTING_ID",
            "1;long text|2;plain")]
        // CONVERT(VARCHAR,d,108/103), CONVERT(FLOAT,...), datediff(mi,..), dates written '1900-01-01 00:00:00:000', '00:00:00' (an open session) and 'dd-MMM-yyyy HH:mm tt' (frmUserLogReport.cs)
        [InlineData("INSERT INTO USER_LOG (LOGIN_NAME,LOGIN_ON,LOGOUT_ON) VALUES ('admin','2026-12-04 10:15:00','2026-12-04 11:50:00'),('admin','2026-11-30 10:00:00','2026-11-30 11:00:00'),('admin','2026-12-05 08:00:00','1900-01-01 00:00:00'); INSERT INTO USER_GROUP_MSTR VALUES ('ADM','Admins'); INSERT INTO USERS_IN_GROUP VALUES ('ADM','admin')",
            "SELECT DISTINCT USER_LOG.LOGIN_NAME,USER_MSTR.USER_NAME,CONVERT(VARCHAR,USER_LOG.LOGIN_ON,108)LOGIN_ON,CONVERT(VARCHAR,USER_LOG.LOGOUT_ON,108)LOGOUT_ON,CONVERT(VARCHAR,USER_LOG.LOGIN_ON,103)DATE,ROUND((cONVERT(FLOAT,datediff(mi,USER_LOG.LOGIN_ON,case when USER_LOG.LOGOUT_ON='1900-01-01 00:00:00:000' then getdate() else USER_LOG.LOGOUT_ON end))/60),2) MINS ,DISCIPLINE_MSTR.DISPLN_NAME FROM USER_LOG INNER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME=USER_LOG.LOGIN_NAME INNER JOIN USERS_IN_GROUP ON USERS_IN_GROUP.LOGIN_NAME=USER_MSTR.LOGIN_NAME INNER JOIN USER_GROUP_MSTR ON USER_GROUP_MSTR.GROUP_CODE=USERS_IN_GROUP.GROUP_CODE LEFT JOIN DISCIPLINE_MSTR ON DISCIPLINE_MSTR.DISPLN_CODE=USER_MSTR.DISPLN_CODE WHERE USER_LOG.LOGIN_ON >=N'01-Dec-2026 00:00 AM' and ( case when USER_LOG.LOGOUT_ON='00:00:00' then N'2026-12-14 12:00:00'else USER_LOG.LOGOUT_ON end <=N'10-Dec-2026 13:00 PM')",
            "admin;Administrator;10:15:00;11:50:00;04/12/2026;1.58;")]
        // WITH (recursive) ... SELECT * INTO #T, UPDATE with N'..' + SUBSTRING(col, LEN(N'..')+1, ...), DROP TABLE #T (frmWrenchExplorer.28.cs, renaming a folder)
        [InlineData("INSERT INTO EXPLORER_FOLDER (FOLDER_ID,PARENT_FOLDER_ID,FOLDER_STRING) VALUES (10,NULL,'Old'),(11,10,'Old\\B'),(12,11,'Old\\B\\C'),(13,NULL,'Old2')",
            "WITH TREETEST(FOLDER_ID) AS (SELECT FOLDER_ID FROM EXPLORER_FOLDER WHERE PARENT_FOLDER_ID =10 \t\tUNION ALL    SELECT E.FOLDER_ID FROM EXPLORER_FOLDER E    INNER JOIN TREETEST D ON E.PARENT_FOLDER_ID = D.FOLDER_ID)\n SELECT * INTO #TEMP_EXPLORER  FROM ( SELECT * FROM TREETEST ) EXPLORER\n\n UPDATE EXPLORER_FOLDER \n SET FOLDER_STRING= N'New' + SUBSTRING(FOLDER_STRING,LEN(N'Old')+1,LEN(FOLDER_STRING))\n WHERE EXISTS (SELECT FOLDER_ID FROM #TEMP_EXPLORER WHERE #TEMP_EXPLORER.FOLDER_ID=EXPLORER_FOLDER.FOLDER_ID)\n\n DROP TABLE #TEMP_EXPLORER"
            + "\nGO\nSELECT FOLDER_ID, FOLDER_STRING FROM EXPLORER_FOLDER ORDER BY FOLDER_ID",
            "10;Old|11;New\\B|12;New\\B\\C|13;Old2")]
        // IF EXISTS (...) UPDATE ... ELSE INSERT ...: the ELSE branch, then the other; dates written 'yyyy/MM/dd' (frmSelectDate.cs)
        [InlineData("",
            "IF EXISTS (SELECT 1 FROM FOLDER_RULE_DATE WHERE RULE_ID = 7 ) UPDATE FOLDER_RULE_DATE SET PLAN_STAGE=N'Review',PLAN_DATE_TYPE= N'Planned',DATE_TYPE=N'Actual',DATE=N'2026/12/14'  WHERE RULE_ID = 7 ELSE INSERT INTO  FOLDER_RULE_DATE (RULE_ID,PLAN_STAGE,PLAN_DATE_TYPE,DATE_TYPE,DATE,DAYS) VALUES (7,N'Review',N'Planned','Actual',N'2026/12/14',0)"
            + "\nGO\nSELECT RULE_ID,PLAN_STAGE,DATE_TYPE,DATE,DAYS FROM FOLDER_RULE_DATE\nGO\n"
            + "IF EXISTS (SELECT 1 FROM FOLDER_RULE_DATE WHERE RULE_ID = 7 ) UPDATE FOLDER_RULE_DATE SET PLAN_STAGE=N'Approve',PLAN_DATE_TYPE= N'Scheduled',DATE_TYPE=N'Current',DATE=NULL,DAYS=5 WHERE RULE_ID = 7 ELSE INSERT INTO  FOLDER_RULE_DATE (RULE_ID,PLAN_STAGE,PLAN_DATE_TYPE,DATE_TYPE,DATE,DAYS) VALUES (7,N'Approve',N'Scheduled','Current',NULL,5)"
            + "\nGO\nSELECT RULE_ID,PLAN_STAGE,DATE_TYPE,DATE,DAYS FROM FOLDER_RULE_DATE",
            "7;Review;Actual;2026-12-14 00:00:00;0 / 7;Approve;Current;;5")]
        public void Program_sql_gives_sql_server_results(string sSetup, string sSql, string sExpected)
        {
            AppServer oServer = AppServer.Connect(TestServer.NewUrl());
            if (sSetup.Length > 0) oServer.Execute(sSetup);
            var oDs = oServer.GetData(sSql.Split(new[] { "\nGO\n" }, StringSplitOptions.None).Select(s => "*," + s).ToArray());
            Assert.Equal(sExpected, string.Join(" / ", oDs.Tables.Cast<System.Data.DataTable>().Where(t => t.Columns.Count > 0).Select(TestServer.Rows)));
        }

        [Fact]
        public void Level_procedures_copy_a_subtree_and_rebuild_its_strings()
        {
            // The explorer's paste (frmWrenchExplorer.36.cs): copy the seeded level 2 (with a new sub-level) under level 1, then rebuild the strings.
            var oTools = TestServer.NewTools();
            string[] aRes = null;
            string sErr = "";
            Assert.True(1 == oTools.ExecuteSQL(oTools.Native, new[] {
                "*,INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, OBJECT, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION) SELECT MAX(GENO_KEY) + 1, 2, 0, 3, 'SUB', 'Sub' FROM GENEALOGY",
                "EXEC COPY_PASTE_GEN_WITH_SUB_FOLDERS 1,2,1",
                " EXEC [UPDATE_OBJ_GENO_STR] 0,1, 2" }, ref aRes, ref sErr), sErr);
            var oServer = AppServer.Connect(oTools.ServerURL);
            Assert.Equal("1;PRJ - Project|2;PRJ - Project-->DOC - Documents|3;PRJ - Project-->DOC - Documents-->SUB - Sub|2;PRJ - Project-->DOC - Documents|3;PRJ - Project-->DOC - Documents-->SUB - Sub",
                TestServer.Rows(oServer.Query("SELECT LEVEL_NUMBER, GENEALOGY_STRING FROM GENEALOGY WHERE OBJECT = 0 ORDER BY GENO_KEY")));
            // the level's settings row goes with it
            Assert.Equal(2, oServer.Scalar("SELECT COUNT(*) FROM DP_LEVEL_DOC D INNER JOIN GENEALOGY G ON G.GENO_KEY = D.GENO_KEY WHERE G.LEVEL_CODE = 'DOC'"));
            Assert.Equal(-1, oTools.ExecuteSQL(oTools.Native, new[] { "EXEC COPY_PASTE_GEN_WITH_SUB_FOLDERS 99999,2,1" }, ref aRes, ref sErr));
        }

        [Fact]
        public void Vault_keeps_files_inside_itself()
        {
            var oServer = AppServer.Connect(TestServer.NewUrl());
            string sLocal = Path.Combine(oServer.DataFolder, "in.txt"), sOut = Path.Combine(oServer.DataFolder, "out", "copy.txt");
            File.WriteAllText(sLocal, "content");
            oServer.PutFile(sLocal, "1\\2\\doc.txt");
            Assert.True(oServer.GetFile("1/2/doc.txt", sOut));
            Assert.Equal("content", File.ReadAllText(sOut));
            Assert.False(oServer.GetFile("1/2/none.txt", sOut));
            Assert.ThrowsAny<Exception>(() => oServer.PutFile(sLocal, "../Vault2/escaped.txt"));
            Assert.False(File.Exists(Path.Combine(oServer.DataFolder, "Vault2", "escaped.txt")));
        }
    }
}
