using Microsoft.Maui.Graphics;
using rentaLix.Model;
using SQLite;
using Xunit;

namespace fentaTo.Tests;

public class LocalTablesTests
{
    [Fact]
    public async Task ToDoRowKeepsItsFieldsAndLeavesItsDisplayColoursOutOfTheTable()
    {
        var db = new SQLiteAsyncConnection(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3"));
        await db.CreateTableAsync<DotoListModel>();
        await db.InsertAsync(new DotoListModel { HivesNumber = "0012", Description = "Re-inspect", DateColor = Colors.Red });

        var row = await db.Table<DotoListModel>().FirstAsync();

        Assert.Equal("0012", row.HivesNumber);
        Assert.Equal("Re-inspect", row.Description);
        Assert.Null(row.DateColor);
        await db.CloseAsync();
    }
}
