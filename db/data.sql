-- N25 school office: first data, in SQL Server's own dialect (run after schema.sql).
--
-- Table quanxian holds the menu and the rights tree, three levels deep:
--   group  : menuParentID = 0; menuName and men_title = the menu title (load_man_nav, load_qx)
--   screen : menuParentID = its group; menuUrl = link from the left frame; page = the file name
--            that quanxian.start_index1 looks up with charindex(<file name>, page)
--   control: menuParentID = its screen; menubutton = the id of the control that the rights
--            code hides for a Tea_type 0 teacher unless granted; page stays NULL, so the
--            file-name lookup finds the screen row only
-- Parents are found by name / page rather than by fixed ids.

-- menu groups
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) VALUES (N'基础设置', 0, NULL, N'基础设置', NULL, NULL);
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) VALUES (N'获奖管理', 0, NULL, N'获奖管理', NULL, NULL);
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) VALUES (N'系统管理', 0, NULL, N'系统管理', NULL, NULL);
GO

-- screens (men_title repeated: load_qx reads it from the screen row for a Tea_type 0 teacher)
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'学年设置', menuID, 'N25_Basicl_Year.aspx', N'基础设置', 'N25_Basicl_Year.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'基础设置';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'学期设置', menuID, 'N25_Basic_Term.aspx', N'基础设置', 'N25_Basic_Term.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'基础设置';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'年级设置', menuID, 'N25_Basic_Grade.aspx', N'基础设置', 'N25_Basic_Grade.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'基础设置';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'班级设置', menuID, 'N25_Basicl_Class.aspx', N'基础设置', 'N25_Basicl_Class.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'基础设置';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'部门设置', menuID, 'N25_Basic_Department.aspx', N'基础设置', 'N25_Basic_Department.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'基础设置';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'获奖类别', menuID, 'N25_Type.aspx', N'获奖管理', 'N25_Type.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'获奖管理';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'获奖级别', menuID, 'N25_JiBie.aspx', N'获奖管理', 'N25_JiBie.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'获奖管理';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'获奖等级', menuID, 'N25_DengJi.aspx', N'获奖管理', 'N25_DengJi.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'获奖管理';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'获奖登记', menuID, 'N25_HuoJiang.aspx', N'获奖管理', 'N25_HuoJiang.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'获奖管理';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'教师管理', menuID, 'N25_Teachar_Basic.aspx', N'系统管理', 'N25_Teachar_Basic.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'系统管理';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'权限设置', menuID, 'admin/N25_quanxian.aspx', N'系统管理', 'N25_quanxian.aspx', NULL FROM quanxian WHERE menuParentID = 0 AND menuName = N'系统管理';
GO

-- guarded controls of the list screens. "查看" names the grid (GridView1), which the rights
-- code never hides: granting it alone gives a Tea_type 0 teacher the screen without its buttons
-- (CreateTree_save writes no row for a screen that has children, only for its ticked controls).
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'查看', menuID, NULL, men_title, NULL, 'GridView1' FROM quanxian WHERE page IN ('N25_Basicl_Year.aspx', 'N25_Basic_Term.aspx', 'N25_Basic_Grade.aspx', 'N25_Basicl_Class.aspx', 'N25_Basic_Department.aspx', 'N25_Type.aspx', 'N25_JiBie.aspx', 'N25_DengJi.aspx', 'N25_HuoJiang.aspx', 'N25_Teachar_Basic.aspx');
GO
-- the classes screen's add/modify buttons lead to its sub-pages: page names them, so that
-- quanxian.start_index_subpage1 (made for such sub-pages) finds the right that opens them
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'添加', menuID, NULL, men_title, 'N25_Basicl_Class_Add.aspx', 'btnAdd' FROM quanxian WHERE page = 'N25_Basicl_Class.aspx';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'修改', menuID, NULL, men_title, 'N25_Basicl_Class_Modify.aspx', 'btnModify' FROM quanxian WHERE page = 'N25_Basicl_Class.aspx';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'删除', menuID, NULL, men_title, NULL, 'btnDelete' FROM quanxian WHERE page = 'N25_Basicl_Class.aspx';
GO
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'添加', menuID, NULL, men_title, NULL, 'btnAdd' FROM quanxian WHERE page IN ('N25_Basicl_Year.aspx', 'N25_Basic_Term.aspx', 'N25_Basic_Grade.aspx', 'N25_Basic_Department.aspx', 'N25_Type.aspx', 'N25_JiBie.aspx', 'N25_DengJi.aspx', 'N25_HuoJiang.aspx', 'N25_Teachar_Basic.aspx');
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'修改', menuID, NULL, men_title, NULL, 'btnModify' FROM quanxian WHERE page IN ('N25_Basicl_Year.aspx', 'N25_Basic_Term.aspx', 'N25_Basic_Grade.aspx', 'N25_Basic_Department.aspx', 'N25_Type.aspx', 'N25_JiBie.aspx', 'N25_DengJi.aspx', 'N25_HuoJiang.aspx', 'N25_Teachar_Basic.aspx');
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'删除', menuID, NULL, men_title, NULL, 'btnDelete' FROM quanxian WHERE page IN ('N25_Basicl_Year.aspx', 'N25_Basic_Term.aspx', 'N25_Basic_Grade.aspx', 'N25_Basic_Department.aspx', 'N25_Type.aspx', 'N25_JiBie.aspx', 'N25_DengJi.aspx', 'N25_HuoJiang.aspx', 'N25_Teachar_Basic.aspx');
GO
-- award register: audit and cancel audit
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'审核', menuID, NULL, men_title, NULL, 'btn_check' FROM quanxian WHERE page = 'N25_HuoJiang.aspx';
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'取消审核', menuID, NULL, men_title, NULL, 'Button3' FROM quanxian WHERE page = 'N25_HuoJiang.aspx';
-- rights page: save
INSERT INTO quanxian (menuName, menuParentID, menuUrl, men_title, page, menubutton) SELECT N'保存权限', menuID, NULL, men_title, NULL, 'Button1' FROM quanxian WHERE page = 'N25_quanxian.aspx';
GO

-- the first account: full rights (Tea_type 1), signs in with user type "1";
-- quanxian.Init1 compares TeaItemNO / Teapwd as plain text
INSERT INTO N25_Basic_Department (DepName) VALUES (N'校长办公室');
GO
INSERT INTO N25_Teachar_Basic (TeaName, Teapwd, TeaItemNO, TeaEmail, Tea_type, Tea_Dep) SELECT N'管理员', N'admin123', N'admin', N'', 1, DepId FROM N25_Basic_Department WHERE DepName = N'校长办公室';
GO

-- the current school year and term: a new award records the current term (quanxian.get_terid)
INSERT INTO N25_Basic_Year (YeaName) VALUES (N'2026-2027学年');
GO
INSERT INTO N25_Basic_Term (TerYeaId, TerName, TerNow) SELECT YeaId, N'第一学期', 1 FROM N25_Basic_Year WHERE YeaName = N'2026-2027学年';
GO
