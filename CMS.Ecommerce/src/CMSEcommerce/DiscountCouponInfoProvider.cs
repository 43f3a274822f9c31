/*
 * Manages discount coupons and the list of products (SKUs) tied to each coupon. Coupons are loaded
 * by ID or by code into DiscountCouponInfo objects and saved or deleted through their DataClass,
 * while the coupon–SKU links are read, added and removed by named queries alone. The coupon's
 * DiscountCouponIsExcluded flag decides what the link list means: for a normal coupon the linked
 * SKUs are the ones it covers, and for an excluded coupon they are the ones it does not cover.
 * IsSKUAssignedToDiscountCoupon resolves this. Every method gets its own connection, and nothing
 * is cached between calls.
 */
using System;
using System.Data;
using CMS.SiteProvider;
using CMS.EventLog;
using CMS.Ecommerce;
using CMS.DataEngine;
using CMS.GlobalHelper;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing DiscountCouponInfo management.
    /// </summary>
    public static class DiscountCouponInfoProvider
    {
        #region "Public methods"

        /// <summary>
        /// Returns DiscountCouponInfo structure for specified discountCoupon.
        /// </summary>
        /// <param name="discountCouponId">DiscountCoupon id</param>
        public static DiscountCouponInfo GetDiscountCouponInfo(int discountCouponId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DiscountCouponInfo result = null;

            // Get the data
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@Id";
            parameters[0, 1] = discountCouponId;
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.select", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                // When no coupon has this ID, null is returned; IsSKUAssignedToDiscountCoupon
                // turns that case into an exception.
                result = new DiscountCouponInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Returns DiscountCouponInfo structure for specified discountCoupon.
        /// </summary>
        /// <param name="discountCouponCode">DiscountCoupon discount code</param>
        public static DiscountCouponInfo GetDiscountCouponInfo(string discountCouponCode)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();
            DiscountCouponInfo result = null;

            // Get the data
            object[,] parameters = new object[1, 3];
            // Looks the coupon up by its code; only the first matching row is used, and an unknown
            // code gives null.
            parameters[0, 0] = "@DiscountCouponCode";
            parameters[0, 1] = discountCouponCode;
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.SelectByDiscountCouponCode", parameters);
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                result = new DiscountCouponInfo(ds.Tables[0].Rows[0]);
            }

            return result;
        }


        /// <summary>
        /// Sets (updates or inserts) specified DiscountCouponInfo.
        /// </summary>
        /// <param name="discountCoupon">DiscountCouponInfo to set</param>                
        public static void SetDiscountCouponInfo(DiscountCouponInfo discountCoupon)
        {
            // A null coupon throws a general Exception naming this method.
            if (discountCoupon != null)
            {
                // A positive ID updates the existing coupon; zero or a negative ID inserts a new
                // one.
                if (discountCoupon.DiscountCouponID > 0)
                {
                    discountCoupon.DataClass.Update();
                }
                else
                {
                    discountCoupon.DataClass.Insert();
                }
            }
            else
            {
                throw new Exception("[DiscountCouponInfoProvider.SetDiscountCouponInfo]: No DiscountCouponInfo object set.");
            }
        }


        /// <summary>
        /// Deletes specified discountCoupon.
        /// </summary>
        /// <param name="discountCouponId">DiscountCoupon id</param>
        public static void DeleteDiscountCouponInfo(int discountCouponId)
        {
            // IDs of zero or below are ignored without touching the database.
            if (discountCouponId > 0)
            {
                GeneralConnection cn = ConnectionHelper.GetConnection();

                // Get the data
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@ID";
                parameters[0, 1] = discountCouponId;
                // Removes the coupon's related rows by query before the coupon itself is loaded
                // and deleted; this runs even when no coupon with the ID exists, and its result is
                // not used.
                cn.ExecuteQuery("ecommerce.discountcoupon.removedependences", parameters);
                DiscountCouponInfo infoObj = GetDiscountCouponInfo(discountCouponId);
                if (infoObj != null)
                {
                    // The delete goes through the loaded object's DataClass, as for the other
                    // records in these providers.
                    infoObj.DataClass.Delete();
                }
            }
        }


        /// <summary>
        /// Indicates whether there are any depending activitites in some other table
        /// </summary>
        /// <param name="discountCouponId">DiscountCoupon ID</param>
        public static bool CheckDependencies(int discountCouponId)
        {
            bool result = false;

            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Get the data
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = discountCouponId;
            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.CheckDependencies", parameters);
            // Returns true as soon as the query returns any row; DeleteDiscountCouponInfo does not
            // call this, because it clears related rows itself.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
               result = true;
            }

            return result;
        }


        /// <summary>
        /// Returns DataSet of all Product Coupons (joined table with sku and discountcoupons) depending on the couponID - COUPON MUST EXIST !!!
        /// </summary>
        /// <param name="couponId">Discount Coupon ID</param>
        public static DataSet GetCouponProducts(int couponId)
        {
            // Null WHERE and ORDER BY pass no extra filter or sort to the query.
            return GetCouponProducts(couponId, null, null);
        }

        /// <summary>
        /// Returns DataSet of all Product Coupons (joined table with sku and discountcoupons) depending on the couponID - COUPON MUST EXIST !!!
        /// </summary>
        /// <param name="couponId">Discount Coupon ID</param>
        /// <param name="where">WHERE conditions</param>
        /// <param name="orderBy">ORDER BY part of query</param>
        public static DataSet GetCouponProducts(int couponId, string where, string orderBy)
        {
            // Get the data
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = couponId;

            GeneralConnection cn = ConnectionHelper.GetConnection();

            // The caller's WHERE and ORDER BY text goes to the query as given, alongside the
            // coupon ID parameter.
            return cn.ExecuteQuery("ecommerce.discountcoupon.GetAllProducts", parameters, where, orderBy);
        }

        /// <summary>
        /// Adds the productSKU ID to the DiscountCoupon product list.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        /// <param name="discountId">Discount ID</param>
        public static void AddSKUToDiscountCoupon(int skuId, int discountId)
        {
            // Check if the SKU ID is not related to this discount coupon
            if (!IsSKURelatedToDiscountCoupon(skuId, discountId))
            {
                // This is only reached when no link exists yet, so adding the same SKU twice
                // leaves a single link rather than a duplicate row.
                object[,] parameters = new object[2, 3];
                // This query takes the SKU as @ID and the coupon as @discountID, while the
                // relation check uses @SKUID and @CouponID, so each query's own names must be
                // kept.
                parameters[0, 0] = "@ID";
                parameters[0, 1] = skuId;
                parameters[1, 0] = "@discountID";
                parameters[1, 1] = discountId;

                GeneralConnection cn = ConnectionHelper.GetConnection();

                cn.ExecuteQuery("ecommerce.discountcoupon.SetDiscountProduct", parameters);

            }
        }

        /// <summary>
        /// Removes the productSKU ID from the DiscountCoupon product list.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        /// <param name="discountId">Discount ID</param>
        public static void RemoveSKUToDiscountCoupon(int skuId, int discountId)
        {
            // Get the connection
            GeneralConnection cn = ConnectionHelper.GetConnection();

            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = skuId;
            parameters[1, 0] = "@discountID";
            parameters[1, 1] = discountId;

            // Removes the link for this SKU and coupon; no existence check is made first, and the
            // returned DataSet is not used.
            cn.ExecuteQuery("ecommerce.discountcoupon.RemoveDiscountProduct", parameters);
        }

        /// <summary>
        /// Checks if the SKU ID is related to the discount coupon.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        /// <param name="discountId">Discount ID</param>
        public static bool IsSKURelatedToDiscountCoupon(int skuId, int discountId)
        {
            object[,] parameters = new object[2, 3];
            parameters[0, 0] = "@SKUID";
            parameters[0, 1] = skuId;
            parameters[1, 0] = "@CouponID";
            parameters[1, 1] = discountId;
            GeneralConnection cn = ConnectionHelper.GetConnection();

            DataSet ds = cn.ExecuteQuery("ecommerce.discountcoupon.SelectCouponProductRelation", parameters);

            // Any returned row means the SKU is linked to the coupon, whatever the coupon's
            // excluded flag says.
            return !DataHelper.DataSourceIsEmpty(ds);
        }

        /// <summary>
        /// Checks if the SKU ID is assigned to the discount coupon.
        /// </summary>
        /// <param name="skuId">SKU ID</param>
        /// <param name="discountId">Discount ID</param>
        public static bool IsSKUAssignedToDiscountCoupon(int skuId, int discountId)
        {
            // The coupon must be loaded to read its excluded flag; a missing coupon throws instead
            // of returning false.
            DiscountCouponInfo discountCoupon = GetDiscountCouponInfo(discountId);
            if (discountCoupon == null)
            {
                throw new Exception("[DiscountCouponInfoProvider.IsSKUAssignedToDiscountCoupon]: Discount coupon ID " + discountId + " not found");
            }

            // Excluded coupons invert the link. With coupon 3 excluded and SKU 5 linked, the
            // result is false, while an unlinked SKU 7 gives true. Without the flag, SKU 5 gives
            // true and SKU 7 gives false.
            if (discountCoupon.DiscountCouponIsExcluded)
            {
                return !IsSKURelatedToDiscountCoupon(skuId, discountId);
            }
            else
            {
                return IsSKURelatedToDiscountCoupon(skuId, discountId);
            }
        }

        /// <summary>
        /// Returns DataSet of all Discounts Coupons.
        /// </summary>
        public static DataSet GetDiscountCoupons()
        {
            // Passing null WHERE and ORDER BY returns all coupons with no extra filter or sort.
            return GetDiscountCoupons(null, null);
        }


        /// <summary>
        /// Returns DataSet of all Discounts Coupons.
        /// </summary>
        /// <param name="where">WHERE conditions</param>
        /// <param name="orderBy">ORDER BY part of query</param>
        public static DataSet GetDiscountCoupons(string where, string orderBy)
        {
            GeneralConnection cn = ConnectionHelper.GetConnection();

            // Unlike GetCouponProducts, this query takes no parameters, so filtering happens only
            // through the WHERE text.
            return cn.ExecuteQuery("ecommerce.discountcoupon.selectall", null, where, orderBy);
        }

        #endregion        
    }
}
