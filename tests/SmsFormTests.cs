/*
 * Runs the Sms.frmSms Windows Forms form inside the test process and checks its contact grid,
 * phone box and send button, plus its public sendSMS, HasInvalidPhoneNumber and IsInt helpers.
 * Work the form does on its own timer is waited for with Pump, which runs the message loop in 10
 * ms steps. Message boxes are caught by Click on a second timer and closed, so a modal box never
 * blocks a test. A send counts as done when its content appears in the log file named by Records.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace SMS.Tests
{
    // The SMS form (Sms.frmSms) in this process, built as Program.cs builds it, on Xvfb's display,
    // with the CTI server and SMS gateway stand-ins that ./run.sh starts.
    public class SmsFormTests
    {
        /// <summary>
        /// Log path two levels above the test binaries; each send is found there by its content, so
        /// lines from earlier runs do no harm while content stays unique.
        /// </summary>
        static readonly string Records = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.run/cti049.log");

        static Sms.frmSms Open(string member)
        {
            // Three arrays: agent fields, a job record holding the member number, and a one-value
            // array; the member decides which contacts load, e.g. M9999 loads none.
            var form = new Sms.frmSms(new object[] {
                "0001,agent01,S01,T01,A01,13800000000".Split(','), ("J0001,F01," + member + ",V0001,京A12345,IVE01").Split(','), new[] { "5000" } });
            form.Show();
            // Returns once the grid has rows or timerGetData has stopped, so an empty contact book
            // returns too, instead of waiting out the full five seconds.
            Pump(() => Control<DataGridView>(form, "dgvInfo").Rows.Count > 0 || !Field<Timer>(form, "timerGetData").Enabled);
            return form;
        }

        static void Pump(Func<bool> done)
        {
            // At most 500 rounds of 10 ms, about 5 seconds; when done never holds it returns
            // without error and leaves the failing to the test's asserts.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        static T Control<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single throws when the name is absent or found twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        static T Field<T>(object form, string name)
        {
            // Reads a private instance field by reflection; a wrong name makes GetField return
            // null, so GetValue then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Clicks the button and answers the text of the message box it shows (null when none).
        static string Click(Form form, string button)
        {
            string text = null;
            // The timer ticks on the UI thread while PerformClick is held in a modal box; each
            // tick looks for the box, keeps its text and closes it, which ends the modal loop so
            // PerformClick returns.
            var timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            timer.Start();
            Control<Button>(form, button).PerformClick();
            // Waits until no box is open, so a box shown after the click returns is caught too;
            // with no box the wait ends at once and text stays null.
            Pump(() => Application.OpenForms.Cast<Form>().All(f => f.GetType().Name != "MessageBoxForm"));
            timer.Dispose();
            return text;
        }

        [Fact]
        public void ContactBookLoadsAndTheChosenMobilesGoToThePhoneBox()
        {
            using (var form = Open("M0001"))
            {
                var grid = Control<DataGridView>(form, "dgvInfo");
                Assert.Equal(new[] { "张伟", "李娜", "王强" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["name"].Value.ToString()));
                Assert.Equal("女士", grid.Rows[1].Cells["title"].Value);
                // Nothing is ticked yet, so the move is refused; the Tel1, Tel2 and Tel1Cancel
                // clicks and the ticked first row then decide the four numbers expected in
                // txtPhone.
                Assert.Equal("请选择手机号码!", Click(form, "btnToLeftAll"));
                Click(form, "btnTel1");
                Click(form, "btnTel2");
                Click(form, "btnTel1Cancel");
                grid.Rows[0].Cells[0].Value = true;
                Assert.Null(Click(form, "btnToLeftAll"));
                Assert.Equal("13800000011,13900000011,13900000012,13900000013", Control<TextBox>(form, "txtPhone").Text);
                Click(form, "btnTel2Cancel");
            }
            using (var form = Open("M0003"))
            {
                Click(form, "btnTel1");
                Click(form, "btnTel2");
                // This member has more than 20 numbers, so the move is refused and txtPhone stays
                // empty.
                Assert.Equal("手机号码不能超过20个!", Click(form, "btnToLeftAll"));
                Assert.Equal("", Control<TextBox>(form, "txtPhone").Text);
            }
            using (var form = Open("M9999"))
            {
                Assert.Equal(0, Control<DataGridView>(form, "dgvInfo").Rows.Count);
                Assert.False(Control<Button>(form, "btnToLeftAll").Enabled);
            }
        }

        [Fact]
        public void SmsIsSentAndRecordedOrRefusedWithTheFormsMessages()
        {
            using (var form = Open("M0001"))
            {
                var phone = Control<TextBox>(form, "txtPhone");
                var message = Control<TextBox>(form, "txtMessage");
                string content = "您的车辆已到店 " + DateTime.Now.Ticks;
                // The numbers are split by a full-width comma, and the record shows them joined by
                // an ASCII one; the phone box is cleared after a success.
                phone.Text = "13800000011，13900000011";
                message.Text = content;
                Assert.Equal("发送成功!", Click(form, "btnSend"));
                // The record may be written after the box has closed, hence the wait.
                Pump(() => File.Exists(Records) && File.ReadAllText(Records).Contains(content));
                string record = File.ReadAllLines(Records).Last(l => l.Contains(content));
                Assert.Contains("<MOBILE_NO>13800000011,13900000011</MOBILE_NO><OP_CODE>200</OP_CODE>", record);
                Assert.Contains("<MEM_NO>M0001</MEM_NO>", record);
                Assert.Equal("", phone.Text);

                // Each bad input has its own message: a blank number, a letter, empty content, and
                // a twelve-digit number, which is answered as an illegal character.
                phone.Text = " ";
                Assert.Equal("请输入电话号码!", Click(form, "btnSend"));
                phone.Text = "1380000001a";
                Assert.Equal("你输入的手机号码格式不正确!", Click(form, "btnSend"));
                phone.Text = "13800000011";
                message.Text = "";
                Assert.Equal("请输入短信内容!", Click(form, "btnSend"));
                phone.Text = "138000000112";
                message.Text = "x";
                Assert.Equal("非法字符", Click(form, "btnSend"));
            }
        }

        [Fact]
        public void PhoneNumbersAreCheckedOneByOne()
        {
            using (var form = new Sms.frmSms(new object[3]))
            {
                // As the cases show, a leading + is accepted after either kind of comma, while a
                // short part, a number not starting with 1 or a trailing comma makes the check
                // true.
                Assert.False(form.HasInvalidPhoneNumber("13800000001"));
                Assert.False(form.HasInvalidPhoneNumber("13800000001，+13900000002"));
                Assert.True(form.HasInvalidPhoneNumber("13800000001,1380000"));
                Assert.True(form.HasInvalidPhoneNumber("23800000001"));
                Assert.True(form.HasInvalidPhoneNumber("13800000001,"));
            }
            // IsInt takes a leading + but refuses a leading zero or a letter.
            Assert.True(Sms.frmSms.IsInt("+1"));
            Assert.False(Sms.frmSms.IsInt("0138"));
            Assert.False(Sms.frmSms.IsInt("13a"));
        }

        [Fact]
        public void GatewayCodesBecomeTheFormsAnswers()
        {
            using (var form = new Sms.frmSms(new object[3]))
            {
                // sendSMS answers flag, message and gateway code: 0 and 200 on success; a short
                // number is refused with an empty code; 21 numbers give 108 and 71 characters give
                // 105.
                Assert.Equal(new[] { "0", "", "200" }, form.sendSMS("13800000001", "你好"));
                Assert.Equal(new[] { "1", "资料检查不合理<电话为空值或内容为空值或电话长度不足>", "" }, form.sendSMS("1380000", "你好"));
                Assert.Equal(new[] { "1", "号码数超过20个", "108" }, form.sendSMS(string.Join(",", Enumerable.Repeat("13800000001", 21)), "你好"));
                Assert.Equal(new[] { "1", "内容过长", "105" }, form.sendSMS("13800000001", new string('长', 71)));
            }
            // a gateway out of reach answers nothing: that is no success (a form whose setting points at a closed port)
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings><add key=\"ScoreApi\" value=\"http://127.0.0.1:9/msc/ScoreApi.aspx\" /></appSettings></configuration>");
            // The form reads its gateway address from the domain's configuration file, so a second
            // AppDomain with its own file is needed; Form is a MarshalByRefObject, so the instance
            // made in it by name comes back as a proxy.
            var down = AppDomain.CreateDomain("gateway down", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                var form = (Sms.frmSms)down.CreateInstanceAndUnwrap(typeof(Sms.frmSms).Assembly.FullName, typeof(Sms.frmSms).FullName, false,
                    BindingFlags.Default, null, new object[] { new object[3] }, null, null);
                Assert.Equal(new[] { "1", "发送失败!", "" }, form.sendSMS("13800000001", "你好"));
            }
            finally
            {
                // Unloading and deleting run even when the assert fails.
                AppDomain.Unload(down);
                File.Delete(config);
            }
        }
    }
}
