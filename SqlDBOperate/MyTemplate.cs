using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SqlDBOperate
{
    /// <summary>
    /// Item template of a column built in code: shows the row's value of the field.
    /// </summary>
    public class MyTemplate : ITemplate
    {
        protected string field;

        public MyTemplate(string field)
        {
            this.field = field;
        }

        public virtual void InstantiateIn(Control container)
        {
            Label label = new Label();
            label.ID = field;
            label.DataBinding += delegate { label.Text = DataBinder.Eval(((GridViewRow)container).DataItem, field).ToString(); };
            container.Controls.Add(label);
        }
    }

    /// <summary>
    /// Item template of the select column ("选"): the box checkbox1 and the row's key in a
    /// HiddenField named after the key field, as the list pages read them.
    /// </summary>
    public class MyTemplate1 : MyTemplate
    {
        public MyTemplate1(string field) : base(field) { }

        public override void InstantiateIn(Control container)
        {
            CheckBox box = new CheckBox();
            box.ID = "checkbox1";
            HiddenField key = new HiddenField();
            key.ID = field;
            key.DataBinding += delegate { key.Value = DataBinder.Eval(((GridViewRow)container).DataItem, field).ToString(); };
            container.Controls.Add(box);
            container.Controls.Add(key);
        }
    }

    public class MyTemplate2 : MyTemplate1
    {
        public MyTemplate2(string field) : base(field) { }
    }

    public class MyTemplate3 : MyTemplate1
    {
        public MyTemplate3(string field) : base(field) { }
    }

    public class MyTemplate4 : MyTemplate
    {
        public MyTemplate4(string field) : base(field) { }
    }

    /// <summary>
    /// Item template of a query column: the row's value of the field, with the reason field as
    /// its tooltip.
    /// </summary>
    public class MyTemplate_query : MyTemplate
    {
        private string reasonField;

        public MyTemplate_query(string field, string type, string reasonField) : base(field)
        {
            this.reasonField = reasonField;
        }

        public override void InstantiateIn(Control container)
        {
            base.InstantiateIn(container);
            Label label = (Label)container.Controls[container.Controls.Count - 1];
            label.DataBinding += delegate { label.ToolTip = DataBinder.Eval(((GridViewRow)container).DataItem, reasonField).ToString(); };
        }
    }
}
