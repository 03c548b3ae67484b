/*
 * Prints to the console an HTML page that holds a pivot grid container and a pivot chart
 * container, each built by a fluent builder and turned into text with ToHtmlString. It then sets
 * up a server-side PivotChart over four in-memory sales rows and prints the JsonRecords entry of
 * its reply to an "initialize" request. The page and the data stay apart: the builders only name
 * the service URLs, and the rows reach the chart only through the PivotEngine set up by hand.
 */
using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.JavaScript;

namespace PivotHtmlExample
{
    /// <summary>
    /// Writes a page with a pivot grid and a pivot chart, built as a Razor view builds them with
    /// @(Html.EJ().Pivot...), then the chart's data for a few sales rows as the chart's service
    /// would answer its "initialize" call.
    /// </summary>
    public static class Program
    {
        public class Sale
        {
            public string Country { get; set; }
            public string Product { get; set; }
            public double Amount { get; set; }
        }

        public static void Main()
        {
            Pivot pivot = new Pivot();
            // Country becomes the row field, Product the column field and Amount the value; the
            // chain ends in a string, so the markup exists only as text until it is printed below.
            string grid = pivot.PivotGrid("PivotGrid1")
                .Url("/api/PivotGrid")
                .Layout(PivotGridLayout.Hierarchical)
                .DataSource(source => source
                    .Rows(rows => rows.FieldName("Country").FieldCaption("Country").Add())
                    .Columns(columns => columns.FieldName("Product").FieldCaption("Product").Add())
                    .Values(values => values.FieldName("Amount").Add()))
                .ToHtmlString();
            string chart = pivot.PivotChart("PivotChart1")
                .Url("/api/PivotChart")
                .IsResponsive(true)
                .Locale("en-US")
                .ToHtmlString();
            Console.WriteLine("<!DOCTYPE html>\n<html><body>\n" + grid + "\n" + chart + "\n</body></html>");

            // Both Germany rows share Country and Product, so under the Country × Product layout
            // they fall into one Germany/Bike cell, next to France/Bike and France/Car.
            var sales = new List<Sale>
            {
                new Sale { Country = "France", Product = "Bike", Amount = 200 },
                new Sale { Country = "France", Product = "Car", Amount = 500 },
                new Sale { Country = "Germany", Product = "Bike", Amount = 150 },
                new Sale { Country = "Germany", Product = "Bike", Amount = 50 },
            };
            PivotChart service = new PivotChart();
            // The engine's rows, column and calculation repeat the grid's data source above, and
            // each maps to a Sale property by name.
            service.PivotEngine.PivotRows.Add(new Syncfusion.PivotAnalysis.Base.PivotItem { FieldMappingName = "Country", FieldHeader = "Country" });
            service.PivotEngine.PivotColumns.Add(new Syncfusion.PivotAnalysis.Base.PivotItem { FieldMappingName = "Product", FieldHeader = "Product" });
            service.PivotEngine.PivotCalculations.Add(new Syncfusion.PivotAnalysis.Base.PivotComputationInfo { FieldName = "Amount", FieldHeader = "Amount" });
            Console.WriteLine(service.GetJsonData("initialize", sales)["JsonRecords"]);
        }
    }
}
