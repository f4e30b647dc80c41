/*
 * Static facade over CampaignDataLayer that maps campaign rows into Campaign entities and passes
 * create, update and delete calls through unchanged. CampaignExport has its own logic: it takes a
 * DataSet from the data layer and writes it as an Excel workbook into memory. It then wraps the
 * bytes in a FileImage under a generated path, saves it and returns the handler URL. The list
 * readers each build an array sized to the table's row count, so no matches give an empty array.
 * GetCampaignById returns null when no row comes back.
 */
using System;
using CallCentrum.DataLayer;
using CallCentrum.Entities;
using System.Data;
using Talteria.CRM.Core.Services;
using System.IO;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core.Entities;

namespace CallCentrum.Services
{
    public class CampaignServices
    {
        #region Methods

        public static string CampaignExport(int id)
        {
            DataSet export = CampaignDataLayer.CampaignExport(id);
            FileImage file = null;

            // The capacity is only a starting size; the stream grows as the export is written.
            using (MemoryStream stream = new MemoryStream(10000))
            {
                ExcelConvertor.ExportDataSetToExcel(export, stream);
                // ToArray on a MemoryStream still returns its contents after Close, so the bytes
                // can be read here once the writer has finished.
                stream.Close();
                // The Guid in N format (32 hex digits, no hyphens) keeps repeated exports of the
                // same campaign, say id 7, from sharing one file name.
                file = new FileImage(stream.ToArray(), 
                    string.Format("/ExportedFiles/Kampaň_{0}_{1:N}.xls", id, Guid.NewGuid()), "application/vnd.ms-excel");
            }
            // Save runs after the using block has ended, because the bytes were already copied
            // into the FileImage.
            file.Save();
            return file.HandlerUrl;
        }

        public static void DeleteCampaign(int id)
        {
            CampaignDataLayer.DeleteCampaign(id);
        }

        public static void UpdateCampaign(Campaign c)
        {
            CampaignDataLayer.UpdateCampaign(c);
        }

        public static void CreateCampaign(Campaign c)
        {
            CampaignDataLayer.CreateCampaign(c);
        }

        public static Campaign GetCampaignById(int id)
        {
            DataRow campaign = CampaignDataLayer.GetCampaignById(id);
            Campaign result = null;
            if (campaign != null)
                result = new Campaign(campaign);

            return result;
        }

        public static Campaign[] GetAllCampaigns(bool withClosed)
        {
            DataTable campaigns = CampaignDataLayer.GetAllCampaigns(withClosed);
            Campaign[] result = new Campaign[campaigns.Rows.Count];
            for (int i = 0; i < campaigns.Rows.Count; i++)
            {
                result[i] = new Campaign(campaigns.Rows[i]);
            }

            return result;
        }

        public static Campaign[] GetCampaignsForUser(int idOperator, NullableBoolean withFinished)
        {
            DataTable campaigns = CampaignDataLayer.GetCampaignsForUser(idOperator, withFinished);
            Campaign[] result = new Campaign[campaigns.Rows.Count];
            for (int i = 0; i < campaigns.Rows.Count; i++)
            {
                result[i] = new Campaign(campaigns.Rows[i]);
            }

            return result;
        }

        public static Campaign[] GetCampaignsForUser(int idOperator)
        { 
            // Passes NullableBoolean.Null as the finished filter and leaves its meaning to the
            // data layer.
            return GetCampaignsForUser(idOperator, NullableBoolean.Null);
        }


        public static Campaign[] GetCampaignsForOwner(Guid idOwner, bool withClosed)
        {
            // Owners are keyed by a Guid, whereas operators in GetCampaignsForUser use an int id.
            DataTable campaigns = CampaignDataLayer.GetCampaignsForOwner(idOwner, withClosed);
            Campaign[] result = new Campaign[campaigns.Rows.Count];
            for (int i = 0; i < campaigns.Rows.Count; i++)
            {
                result[i] = new Campaign(campaigns.Rows[i]);
            }

            return result;
        }

        #endregion

    }
}
