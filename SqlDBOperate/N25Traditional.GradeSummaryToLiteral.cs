/*
 * Renders one grade's weekly routine-inspection summary as nested HTML tables into a Literal.
 * serch_Excel finds how many stat weeks exist for the chosen week key, then builds a two-row
 * header from N25_Traditional_Table. Each item's TabCheck value (1, 2 or 3) makes it either a
 * stand-alone column or part of one of two grouped sections. It then writes one row per class from
 * N25_Traditional_Stats and finishes with a footer naming the best classes. Weeks pair up: an even
 * week count pulls in the previous week's total, a two-week sum and a two-week winner, while an
 * odd count shows 0 and this week's total instead.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO.Compression;
namespace SqlDBOperate
{
    	public partial class N25Traditional
	{
		/// <summary>
		/// Doubles every single quote so a value can sit inside a '...' SQL literal, e.g. a'b
		/// becomes a''b; null is returned as null, and every query below passes user values through
		/// this.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		//Excel 导出
		#region Excel 导出
		public void serch_Excel(string TerId, string data1, string data2, System.Web.UI.WebControls.Literal Literal1, System.Web.UI.WebControls.DropDownList banji, System.Web.UI.Page Page)
		{
			// Set by whichever parity branch runs and halved later for the two footer cells; it
			// stays 0 only when weekCount is 0, and that path never reaches the footer.
			int colSpanTotal = 0;
			// The week key used throughout is data1 + "~" + data2, matched against StaDate as
			// text; the returned count drives the parity choice and the 第N周 caption, and zero
			// means there is nothing to show.
			int weekCount = N25_Traditional_Stats_weekcount_greid(TerId, data1 + "~" + data2, banji.SelectedValue);//获取当前统计数据表中统计的次数
			if (weekCount != 0)//当前统计数据存在的话
			{
				// An even count closes a two-week pair, so this branch reads the previous week's
				// totals; the odd branch builds the same header and rows with placeholder values
				// instead.
				if (weekCount % 2 == 0)
				{
					string DataStatus = ""; 
					// StaDate is compared as a string, so < keeps keys that sort earlier, and with
					// descending order row 0 is the closest earlier week for this grade; if there
					// is none, DataStatus stays empty and the lookups that use it match no row.
					DataTable dt = db.DataTable("select top 2 StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId   where StaTerId='" + EscapeSqlText(TerId) + "' and StaDate<'" + EscapeSqlText(data1 + "~" + data2) + "' and GraId='" + EscapeSqlText(banji.SelectedValue) + "'  group by StaDate  order by StaDate desc");
					if (dt.Rows.Count > 0)//查询到上一次的统计时间
					{
						DataStatus = dt.Rows[0][0].ToString();
					}

					DataTable dtLabelCol = db.DataTable("select * from N25_Traditional_Table  ");//tab标头列表
					int labColCount = dtLabelCol.Rows.Count;

					// COUNT returns exactly one row even when nothing matches, so Rows[0][0]
					// exists and parses to 0 then; twoCount and threeCount let the loops spot the
					// last item of group 2 or 3, where a subtotal column goes.
					DataTable dtWarning = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
					int twoCount = int.Parse(dtWarning.Rows[0][0].ToString());
					DataTable dtSpec = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
					int threeCount = int.Parse(dtSpec.Rows[0][0].ToString());
					int doubleNum = 0;
					int doubleNum_spec = 0;
					int singeleNum = 0;
					int countW = 0;//年级组常规
					int countS = 0;//学生处抽查
					string StaDate = "";//日期文字
					// Dates are read by fixed positions (characters 0–3 year, 5–6 month, 8–9 day),
					// so each input needs at least ten characters or Substring throws; when both
					// months match, the second month is left out of the caption.
					if (data1.Substring(5, 2) == data2.Substring(5, 2))
					{
						StaDate = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
					}
					else
					{
						StaDate = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
					}
					Literal1.Text = "<table border='0'    cellpadding='0'  cellspacing='0'><tr><td valign='middle' align='center'><b>立达中学班级常规管理周汇表</b></td></tr><tr><td valign='middle' align='right'>" + StaDate + " 第" + weekCount + "周&nbsp; &nbsp;</td></tr><tr><td>";
					Literal1.Text += "<table border='1' width='100%'   cellpadding='0'  cellspacing='0'  >";

					Literal1.Text += "<tr><td valign='middle' align='center' rowspan='2' >" + banji.SelectedItem.Text + "</td>";//显示班级名称  
					// Only TabCheck 1 items get a cell in this first row, spanning both header
					// rows; items 2 and 3 are only counted here and named in the second row under
					// their group headers.
					for (int i = 0; i < labColCount; i++)
					{
						if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "1")//用来判断是否检查
						{
							singeleNum++;
							Literal1.Text += "<td valign='middle' align='center' rowspan='2'   >" + dtLabelCol.Rows[i][1].ToString() + "</td>";
						}
						else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "2")
						{
							countW++;
						}
						else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "3")
						{
							countS++;
						}
					}
					countW += 1;
					countS += 1;//分别加上总分列
					// Example: 2 single items, 3 group-2 items and 2 group-3 items give 2 + 4 + 3
					// + 4 = 13, which matches the header: class name, 2 singles, 4 and 3 grouped
					// columns including subtotals, and 3 total columns.
					colSpanTotal = singeleNum + countW + countS + 4;//此列所占列，主要用于下面调用求班优胜班级,单人的基流列+三列两周总分列+
					//(年检40%) +(2)班级名称+2年检学生处各自的总分列
					Literal1.Text += "<td colspan='" + countW + "'valign='middle' align='center' >年级组常规检查60%</td><td colspan='" + countS + "' valign='middle' align='center'>学生处抽查40%</td>";
					Literal1.Text += "<td valign='middle' align='center' rowspan='2'>本周总分</td><td valign='middle' align='center' rowspan='2'>上周总分</td><td valign='middle' align='center' rowspan='2'>两周总分</td></tr>";
					Literal1.Text += "<tr>";
					//显示下面的项目名称 
					for (int i = 0; i < labColCount; i++)
					{
						if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "2")
						{
							Literal1.Text += "<td valign='middle' align='center'>" + dtLabelCol.Rows[i][1].ToString() + "</td>";
							doubleNum++;
							if (twoCount == doubleNum)
							{
								Literal1.Text += "<td valign='middle' align='center'>总分1</td>";
							}
						}
						else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "3")
						{
							Literal1.Text += "<td valign='middle' align='center'>" + dtLabelCol.Rows[i][1].ToString() + "</td>";
							doubleNum_spec++;
							if (threeCount == doubleNum_spec)
							{
								Literal1.Text += "<td valign='middle' align='center'>总分2</td>";
							}
						}
					}
					Literal1.Text += "</tr>";
					// Each row carries kkk, the same class's StaTotal for the previous week key,
					// and doubweekscore, the sum of StaTotal over the current and previous keys;
					// when a subquery finds no row the value is DBNull and prints as an empty
					// cell.
					DataTable dtSta = db.DataTable("select " +
											   "*,(select StaTotal from N25_Traditional_Stats where StaTerId='" + EscapeSqlText(TerId) + "' and StaDate='" + EscapeSqlText(DataStatus) + "'and StaClaId=a.StaClaId) as kkk, " +
											   "(select sum(StaTotal) from N25_Traditional_Stats where StaTerId=a.StaTerId and  StaClaId=a.StaClaId and StaDate in ('" + EscapeSqlText(data1 + "~" + data2) + "','" + EscapeSqlText(DataStatus) + "')) as doubweekscore " +
											    " from N25_Traditional_Stats a  left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + EscapeSqlText(banji.SelectedValue) + "' and StaTerId='" + EscapeSqlText(TerId) + "' and StaDate='" + EscapeSqlText(data1 + "~" + data2) + "'  order by GraSort,ClaSort     ");

					if (dtSta.Rows.Count > 0)
					{
						for (int k = 0; k < dtSta.Rows.Count; k++)//班级格子数
						{
							int countx = 0;
							int county = 0;
							Literal1.Text += "<tr>" +
								"<td valign='middle' align='center'>" + dtSta.Rows[k]["ClaName"].ToString() + "</td>";//显示
							// Walks the label rows in the same order as the header so the cells
							// line up: each item reads column "Pro" plus the first column of its
							// label row, and StaTotal_1 or StaTotal_2 is written right after the
							// last group item, under 总分1 or 总分2.
							for (int i = 0; i < labColCount; i++)
							{
								if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "1")
								{
									Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["Pro" + dtLabelCol.Rows[i][0].ToString()].ToString() + "</td>";
								}
								else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "2")
								{
									Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["Pro" + dtLabelCol.Rows[i][0].ToString()].ToString() + "</td>";
									countx++;
									if (twoCount == countx)
									{
										Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["StaTotal_1"].ToString() + "</td>";
									}
								}
								else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "3")
								{
									Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["Pro" + dtLabelCol.Rows[i][0].ToString()].ToString() + "</td>";
									county++;
									if (threeCount == county)
									{

										Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["StaTotal_2"].ToString() + "</td>";
									}
								}
							}
							Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["StaTotal"].ToString() + "</td>" +
								"<td valign='middle' align='center'>" + dtSta.Rows[k]["kkk"].ToString() + "</td>" +
								"<td valign='middle' align='center'>" + dtSta.Rows[k]["doubweekscore"].ToString() + "</td>" +
								"</tr>";
						}
					}
					else
					{
						// Clearing drops the header built above, but execution continues to the
						// footer after this branch, which is appended to the emptied Literal;
						// RegisterStartupScript ignores a second registration with the same type
						// and key, so the alert appears once per page.
						Literal1.Text = "";
						Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
					}
				}
				else
				{
					// Builds the same header as the even branch, so any change to the column
					// layout has to be made in both branches to keep header and rows aligned.
					DataTable dtLabelCol = db.DataTable("select * from N25_Traditional_Table  ");//tab标头列表
					int labColCount = dtLabelCol.Rows.Count;

					DataTable dtWarning = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
					int twoCount = int.Parse(dtWarning.Rows[0][0].ToString());
					DataTable dtSpec = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
					int threeCount = int.Parse(dtSpec.Rows[0][0].ToString());
					int doubleNum = 0;
					int doubleNum_spec = 0;
					int singeleNum = 0;
					int countW = 0;//年级组常规
					int countS = 0;//学生处抽查
					string StaDate = "";//日期文字
					if (data1.Substring(5, 2) == data2.Substring(5, 2))
					{
						StaDate = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
					}
					else
					{
						StaDate = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
					}
					Literal1.Text = "<table border='0'    cellpadding='0'  cellspacing='0'><tr><td valign='middle' align='center'><b>立达中学班级常规管理周汇表</b></td></tr><tr><td valign='middle' align='right'>" + StaDate + " 第" + weekCount + "周&nbsp; &nbsp;</td></tr><tr><td>";
					Literal1.Text += "<table border='1' width='100%'   cellpadding='0'  cellspacing='0'  >";

					Literal1.Text += "<tr><td valign='middle' align='center' rowspan='2' >" + banji.SelectedItem.Text + "</td>";//显示班级名称  
					for (int i = 0; i < labColCount; i++)
					{
						if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "1")//用来判断是否检查
						{
							singeleNum++;
							Literal1.Text += "<td valign='middle' align='center' rowspan='2'   >" + dtLabelCol.Rows[i][1].ToString() + "</td>";
						}
						else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "2")
						{
							countW++;
						}
						else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "3")
						{
							countS++;
						}
					}
					countW += 1;
					countS += 1;//分别加上总分列
					colSpanTotal = singeleNum + countW + countS + 4;//此列所占列，主要用于下面调用求班优胜班级,单人的基流列+三列两周总分列+
					//(年检40%) +(2)班级名称+2年检学生处各自的总分列
					Literal1.Text += "<td colspan='" + countW + "'valign='middle' align='center' >年级组常规检查60%</td><td colspan='" + countS + "' valign='middle' align='center'>学生处抽查40%</td>";
					Literal1.Text += "<td valign='middle' align='center' rowspan='2'>本周总分</td><td valign='middle' align='center' rowspan='2'>上周总分</td><td valign='middle' align='center' rowspan='2'>两周总分</td></tr>";
					Literal1.Text += "<tr>";
					//显示下面的项目名称 
					for (int i = 0; i < labColCount; i++)
					{
						if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "2")
						{
							Literal1.Text += "<td valign='middle' align='center'>" + dtLabelCol.Rows[i][1].ToString() + "</td>";
							doubleNum++;
							if (twoCount == doubleNum)
							{
								Literal1.Text += "<td valign='middle' align='center'>总分1</td>";
							}
						}
						else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "3")
						{
							Literal1.Text += "<td valign='middle' align='center'>" + dtLabelCol.Rows[i][1].ToString() + "</td>";
							doubleNum_spec++;
							if (threeCount == doubleNum_spec)
							{
								Literal1.Text += "<td valign='middle' align='center'>总分2</td>";
							}
						}
					}
					Literal1.Text += "</tr>";
					// With no paired week, kkk is the constant 0 and doubweekscore is just this
					// week's StaTotal, so the last two columns show 0 and the single-week total.
					DataTable dtSta = db.DataTable("select " +
											   "*,0 as kkk,StaTotal as doubweekscore from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + EscapeSqlText(banji.SelectedValue) + "' and StaTerId='" + EscapeSqlText(TerId) + "' and StaDate='" + EscapeSqlText(data1 + "~" + data2) + "'  order by GraSort,ClaSort    ");
					if (dtSta.Rows.Count > 0)
					{
						for (int k = 0; k < dtSta.Rows.Count; k++)//班级格子数
						{
							int countx = 0;
							int county = 0;
							Literal1.Text += "<tr>" +
								"<td valign='middle' align='center'>" + dtSta.Rows[k]["ClaName"].ToString() + "</td>";//显示
							for (int i = 0; i < labColCount; i++)
							{
								if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "1")
								{
									Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["Pro" + dtLabelCol.Rows[i][0].ToString()].ToString() + "</td>";
								}
								else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "2")
								{
									Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["Pro" + dtLabelCol.Rows[i][0].ToString()].ToString() + "</td>";
									countx++;
									if (twoCount == countx)
									{
										Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["StaTotal_1"].ToString() + "</td>";
									}
								}
								else if (dtLabelCol.Rows[i]["TabCheck"].ToString() == "3")
								{
									Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["Pro" + dtLabelCol.Rows[i][0].ToString()].ToString() + "</td>";
									county++;
									if (threeCount == county)
									{

										Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["StaTotal_2"].ToString() + "</td>";
									}
								}
							}
							Literal1.Text += "<td valign='middle' align='center'>" + dtSta.Rows[k]["StaTotal"].ToString() + "</td>" +
								"<td valign='middle' align='center'>" + dtSta.Rows[k]["kkk"].ToString() + "</td>" +
								"<td valign='middle' align='center'>" + dtSta.Rows[k]["doubweekscore"].ToString() + "</td>" +
								"</tr>";
						}
					}
					else
					{
						Literal1.Text = "";
						Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
					}
				}
				string WeekDate = data1 + "~" + data2;
				// Integer division splits the footer into two equal cells, e.g. 13 columns give
				// two cells of 6; GetSingleWeek supplies the class names for this week.
				Literal1.Text += "<tr><td colspan='" + colSpanTotal / 2 + "'>" + banji.SelectedItem.Text + "年级获得本周较好班级的是:" + GetSingleWeek(banji.SelectedValue, TerId, WeekDate) + "</td>";
				string DataStatus_1 = "";
				string DataStatus_2 = "";
				// The two-week winner is named only on even counts, where Get_DoubleWeek_winner
				// gets the current key and the preceding distinct key.
				if (weekCount % 2 == 0)
				{
					DataStatus_1 = data1 + "~" + data2;
					// "<=" includes the current week, so row 0 is this week and row 1 is the week
					// before. Rows[1] is read only when two distinct weeks exist; otherwise the
					// previous week stays empty.
					DataTable dt = db.DataTable("select DISTINCT top 2   StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId where StaDate<='" + EscapeSqlText(DataStatus_1) + "' and StaTerId='" + EscapeSqlText(TerId) 
                        + "' and  GraId='" + EscapeSqlText(banji.SelectedValue) + "'  order by StaDate desc ");
					if (dt.Rows.Count > 1)
					{
						DataStatus_2 = dt.Rows[1]["StaDate"].ToString();
					}
					Literal1.Text += "<td  colspan='" + colSpanTotal / 2 + "'>获得两周优胜班级的是:" 
						+ Get_DoubleWeek_winner(banji.SelectedValue, TerId, DataStatus_1, DataStatus_2) + "</td>";
				}
				else
				{
					// On an odd count the two-week label is written with no class after it,
					// because the pair is not complete yet.
					Literal1.Text += "<td colspan='" + colSpanTotal / 2 + "'>获两周优胜班级的是：</td>";
				}
				Literal1.Text += "</tr></table>";//显示两周总分冠军，如果传进去的周数为当前的话，则显示默认值
				Literal1.Text += "</td></tr></table>";
			}
			else//当前统计数据不存在
			{
				// Reached when the week count is 0: the Literal is emptied and only the no-data
				// alert is shown.
				Literal1.Text = "";
				Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
			}
		}
		#endregion

	}
}
