/*
 * Holds one flat record of 56 public string auto-properties with no behavior, so every value,
 * including dates, quantities, amounts and the in-storage flag, is kept as unparsed text that
 * callers must convert and validate themselves.
 */
namespace ERP
{
	/// <summary>
	/// No property has an initializer, so a new instance has every property null until something
	/// assigns it.
	/// </summary>
	public class GoodInfo
	{
		public string Index
		{
			get;
			set;
		}

		public string PurchaseDate
		{
			get;
			set;
		}

		public string GoodCode
		{
			get;
			set;
		}

		public string GoodType
		{
			get;
			set;
		}

		public string GoodName
		{
			get;
			set;
		}

		public string GoodModel
		{
			get;
			set;
		}

		public string GoodNumber
		{
			get;
			set;
		}

		public string GoodUnit
		{
			get;
			set;
		}

		/// <summary>
		/// Price, quantity and total are separate strings, and nothing here computes TotalPrise
		/// from GoodNumber and GoodPrise; changing one leaves the others unchanged.
		/// </summary>
		public string GoodPrise
		{
			get;
			set;
		}

		public string GoodPrise1
		{
			get;
			set;
		}

		public string TotalPrise
		{
			get;
			set;
		}

		public string PurchaseApplicant
		{
			get;
			set;
		}

		public string Department
		{
			get;
			set;
		}

		public string ProjectName
		{
			get;
			set;
		}

		public string PurchaseContractNumber
		{
			get;
			set;
		}

		public string Supplier
		{
			get;
			set;
		}

		public string Supplier1
		{
			get;
			set;
		}

		public string PayDate
		{
			get;
			set;
		}

		public string PayAlready
		{
			get;
			set;
		}

		/// <summary>
		/// PayShould is not derived from PayAlready or any amount, so keeping the two consistent is
		/// up to the caller.
		/// </summary>
		public string PayShould
		{
			get;
			set;
		}

		public string InvoiceAmount
		{
			get;
			set;
		}

		public string TaxAmount
		{
			get;
			set;
		}

		public string InvoiceNumber
		{
			get;
			set;
		}

		public string Others
		{
			get;
			set;
		}

		public string GoodRemark
		{
			get;
			set;
		}

		public string IsInStorage
		{
			get;
			set;
		}

		public string InputDate
		{
			get;
			set;
		}

		public string InputNumber
		{
			get;
			set;
		}

		/// <summary>
		/// A second group of 28 properties starts here, the same count as the group above, but no
		/// code copies values between the two groups; each property has its own backing field.
		/// </summary>
		public string 序号
		{
			get;
			set;
		}

		public string 下单日期
		{
			get;
			set;
		}

		public string 商品编号
		{
			get;
			set;
		}

		public string 类别
		{
			get;
			set;
		}

		public string 品名
		{
			get;
			set;
		}

		public string 规格型号
		{
			get;
			set;
		}

		public string 数量
		{
			get;
			set;
		}

		public string 单位
		{
			get;
			set;
		}

		public string 单价
		{
			get;
			set;
		}

		public string 进货单价
		{
			get;
			set;
		}

		/// <summary>
		/// 总值 is likewise stored as given and never recomputed.
		/// </summary>
		public string 总值
		{
			get;
			set;
		}

		public string 采购申请人
		{
			get;
			set;
		}

		public string 部门
		{
			get;
			set;
		}

		public string 项目名称
		{
			get;
			set;
		}

		public string 采购合同号
		{
			get;
			set;
		}

		public string 供应商
		{
			get;
			set;
		}

		public string 生产厂家
		{
			get;
			set;
		}

		public string 付款时间
		{
			get;
			set;
		}

		public string 已支付
		{
			get;
			set;
		}

		public string 应支付余额
		{
			get;
			set;
		}

		public string 发票金额
		{
			get;
			set;
		}

		public string 税额
		{
			get;
			set;
		}

		public string 发票号
		{
			get;
			set;
		}

		public string 其他
		{
			get;
			set;
		}

		public string 备注
		{
			get;
			set;
		}

		/// <summary>
		/// 入库情况 is a string rather than a bool, so any text is accepted.
		/// </summary>
		public string 入库情况
		{
			get;
			set;
		}

		public string 入库日期
		{
			get;
			set;
		}

		public string 入库单号
		{
			get;
			set;
		}
	}
}
