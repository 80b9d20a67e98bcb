namespace Garretor.Dispenser.UI.Forms.LinkWaits;

partial class FrmLinkWaitsChartForTALVEDEX
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
        System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
        System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
        tlpMain = new System.Windows.Forms.TableLayoutPanel();
        txtDownStream = new System.Windows.Forms.Label();
        txtUpStream = new System.Windows.Forms.Label();
        dtDate = new System.Windows.Forms.DateTimePicker();
        btnPageUp = new System.Windows.Forms.Button();
        btnPageDown = new System.Windows.Forms.Button();
        btnToday = new System.Windows.Forms.Button();
        pbLoading = new System.Windows.Forms.ProgressBar();
        panelMain = new System.Windows.Forms.Panel();
        chartLinkWaitColumn = new System.Windows.Forms.DataVisualization.Charting.Chart();
        txtTitle = new System.Windows.Forms.Label();
        txtReserve = new System.Windows.Forms.Label();
        tlpMain.SuspendLayout();
        panelMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(chartLinkWaitColumn)).BeginInit();
        SuspendLayout();
        // 
        // tlpMain
        // 
        tlpMain.ColumnCount = 6;
        tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 370F));
        tlpMain.Controls.Add(txtDownStream, 5, 2);
        tlpMain.Controls.Add(txtUpStream, 5, 1);
        tlpMain.Controls.Add(dtDate, 0, 0);
        tlpMain.Controls.Add(btnPageUp, 1, 0);
        tlpMain.Controls.Add(btnPageDown, 2, 0);
        tlpMain.Controls.Add(btnToday, 3, 0);
        tlpMain.Controls.Add(pbLoading, 5, 0);
        tlpMain.Controls.Add(panelMain, 0, 3);
        tlpMain.Controls.Add(txtTitle, 0, 1);
        tlpMain.Controls.Add(txtReserve, 3, 1);
        tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
        tlpMain.Location = new System.Drawing.Point(0, 0);
        tlpMain.Name = "tlpMain";
        tlpMain.RowCount = 4;
        tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        tlpMain.Size = new System.Drawing.Size(800, 450);
        tlpMain.TabIndex = 0;
        // 
        // txtDownStream
        // 
        txtDownStream.AutoSize = true;
        txtDownStream.Dock = System.Windows.Forms.DockStyle.Fill;
        txtDownStream.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        txtDownStream.Location = new System.Drawing.Point(430, 47);
        txtDownStream.Margin = new System.Windows.Forms.Padding(0);
        txtDownStream.Name = "txtDownStream";
        txtDownStream.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        txtDownStream.Size = new System.Drawing.Size(370, 18);
        txtDownStream.TabIndex = 8;
        txtDownStream.Text = "label2";
        // 
        // txtUpStream
        // 
        txtUpStream.AutoSize = true;
        txtUpStream.Dock = System.Windows.Forms.DockStyle.Fill;
        txtUpStream.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        txtUpStream.Location = new System.Drawing.Point(430, 29);
        txtUpStream.Margin = new System.Windows.Forms.Padding(0);
        txtUpStream.Name = "txtUpStream";
        txtUpStream.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        txtUpStream.Size = new System.Drawing.Size(370, 18);
        txtUpStream.TabIndex = 7;
        txtUpStream.Text = "label1";
        // 
        // dtDate
        // 
        dtDate.CustomFormat = "yyyy年MM月dd日";
        dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        dtDate.Location = new System.Drawing.Point(3, 3);
        dtDate.Name = "dtDate";
        dtDate.Size = new System.Drawing.Size(160, 21);
        dtDate.TabIndex = 0;
        dtDate.CloseUp += new System.EventHandler(dtDate_CloseUp);
        // 
        // btnPageUp
        // 
        btnPageUp.Location = new System.Drawing.Point(169, 3);
        btnPageUp.Name = "btnPageUp";
        btnPageUp.Size = new System.Drawing.Size(75, 23);
        btnPageUp.TabIndex = 1;
        btnPageUp.Text = "←";
        btnPageUp.UseVisualStyleBackColor = true;
        btnPageUp.Click += new System.EventHandler(btnPageUp_Click);
        // 
        // btnPageDown
        // 
        btnPageDown.Location = new System.Drawing.Point(250, 3);
        btnPageDown.Name = "btnPageDown";
        btnPageDown.Size = new System.Drawing.Size(75, 23);
        btnPageDown.TabIndex = 2;
        btnPageDown.Text = "→";
        btnPageDown.UseVisualStyleBackColor = true;
        btnPageDown.Click += new System.EventHandler(btnPageDown_Click);
        // 
        // btnToday
        // 
        btnToday.Location = new System.Drawing.Point(331, 3);
        btnToday.Name = "btnToday";
        btnToday.Size = new System.Drawing.Size(75, 23);
        btnToday.TabIndex = 3;
        btnToday.Text = "今天";
        btnToday.UseVisualStyleBackColor = true;
        btnToday.Click += new System.EventHandler(btnToday_Click);
        // 
        // pbLoading
        // 
        pbLoading.Cursor = System.Windows.Forms.Cursors.Default;
        pbLoading.Dock = System.Windows.Forms.DockStyle.Fill;
        pbLoading.Location = new System.Drawing.Point(433, 3);
        pbLoading.Name = "pbLoading";
        pbLoading.Size = new System.Drawing.Size(364, 23);
        pbLoading.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        pbLoading.TabIndex = 4;
        pbLoading.Visible = false;
        // 
        // panelMain
        // 
        tlpMain.SetColumnSpan(panelMain, 6);
        panelMain.Controls.Add(chartLinkWaitColumn);
        panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
        panelMain.Location = new System.Drawing.Point(0, 65);
        panelMain.Margin = new System.Windows.Forms.Padding(0);
        panelMain.Name = "panelMain";
        panelMain.Size = new System.Drawing.Size(800, 385);
        panelMain.TabIndex = 5;
        // 
        // chartLinkWaitColumn
        // 
        chartArea1.AxisX.MajorGrid.Enabled = false;
        chartArea1.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
        chartArea1.AxisY.MajorGrid.Enabled = false;
        chartArea1.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
        chartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Far;
        chartArea1.Name = "ChartArea1";
        chartArea1.Position.Auto = false;
        chartArea1.Position.Height = 95F;
        chartArea1.Position.Width = 95F;
        chartArea1.Position.Y = 5F;
        chartLinkWaitColumn.ChartAreas.Add(chartArea1);
        chartLinkWaitColumn.Dock = System.Windows.Forms.DockStyle.Fill;
        chartLinkWaitColumn.Location = new System.Drawing.Point(0, 0);
        chartLinkWaitColumn.Margin = new System.Windows.Forms.Padding(0);
        chartLinkWaitColumn.Name = "chartLinkWaitColumn";
        series1.ChartArea = "ChartArea1";
        series1.Color = System.Drawing.Color.LightSkyBlue;
        series1.IsValueShownAsLabel = true;
        series1.LabelFormat = "mm:ss";
        series1.Name = "Series1";
        series1.SmartLabelStyle.Enabled = false;
        series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Time;
        series2.ChartArea = "ChartArea1";
        series2.Color = System.Drawing.Color.IndianRed;
        series2.IsValueShownAsLabel = true;
        series2.LabelFormat = "mm:ss";
        series2.Name = "Series2";
        series2.SmartLabelStyle.Enabled = false;
        series2.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Time;
        chartLinkWaitColumn.Series.Add(series1);
        chartLinkWaitColumn.Series.Add(series2);
        chartLinkWaitColumn.Size = new System.Drawing.Size(800, 385);
        chartLinkWaitColumn.TabIndex = 6;
        chartLinkWaitColumn.Text = "chart1";
        title1.Alignment = System.Drawing.ContentAlignment.TopLeft;
        title1.Font = new System.Drawing.Font("Microsoft YaHei UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        title1.Name = "Title2";
        title1.Position.Auto = false;
        title1.Position.Height = 100F;
        title1.Position.Width = 97F;
        title1.Position.X = 3F;
        title1.Text = "分钟";
        title2.Alignment = System.Drawing.ContentAlignment.BottomRight;
        title2.DockedToChartArea = "ChartArea1";
        title2.Font = new System.Drawing.Font("Microsoft YaHei UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        title2.Name = "Title3";
        title2.Position.Auto = false;
        title2.Position.Height = 95F;
        title2.Position.Width = 100F;
        title2.Text = "小时";
        chartLinkWaitColumn.Titles.Add(title1);
        chartLinkWaitColumn.Titles.Add(title2);
        // 
        // txtTitle
        // 
        txtTitle.AutoSize = true;
        tlpMain.SetColumnSpan(txtTitle, 3);
        txtTitle.Dock = System.Windows.Forms.DockStyle.Fill;
        txtTitle.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        txtTitle.ForeColor = System.Drawing.Color.LightSkyBlue;
        txtTitle.Location = new System.Drawing.Point(0, 29);
        txtTitle.Margin = new System.Windows.Forms.Padding(0);
        txtTitle.Name = "txtTitle";
        txtTitle.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
        tlpMain.SetRowSpan(txtTitle, 2);
        txtTitle.Size = new System.Drawing.Size(328, 36);
        txtTitle.TabIndex = 6;
        txtTitle.Text = "Standby Log";
        txtTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // txtReserve
        // 
        txtReserve.AutoSize = true;
        tlpMain.SetColumnSpan(txtReserve, 2);
        txtReserve.Dock = System.Windows.Forms.DockStyle.Fill;
        txtReserve.Location = new System.Drawing.Point(328, 29);
        txtReserve.Margin = new System.Windows.Forms.Padding(0);
        txtReserve.Name = "txtReserve";
        tlpMain.SetRowSpan(txtReserve, 2);
        txtReserve.Size = new System.Drawing.Size(102, 36);
        txtReserve.TabIndex = 9;
        // 
        // FrmLinkWaitsChartForTALVEDEX
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(800, 450);
        Controls.Add(tlpMain);
        Name = "FrmLinkWaitsChartForTALVEDEX";
        Text = "上下游设备待机记录";
        Load += new System.EventHandler(FrmLinkWaitsChartForTALVEDEX_Load);
        tlpMain.ResumeLayout(false);
        tlpMain.PerformLayout();
        panelMain.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(chartLinkWaitColumn)).EndInit();
        ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tlpMain;
    private System.Windows.Forms.DateTimePicker dtDate;
    private System.Windows.Forms.Button btnPageUp;
    private System.Windows.Forms.Button btnPageDown;
    private System.Windows.Forms.Button btnToday;
    private System.Windows.Forms.Panel panelMain;
    private System.Windows.Forms.DataVisualization.Charting.Chart chartLinkWaitColumn;
    private System.Windows.Forms.Label txtTitle;
    private System.Windows.Forms.ProgressBar pbLoading;
    private System.Windows.Forms.Label txtDownStream;
    private System.Windows.Forms.Label txtUpStream;
    private System.Windows.Forms.Label txtReserve;
}
