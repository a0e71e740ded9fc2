/*
 * Loads six client config tables from the bundle when the manager is built, and turns each row
 * into a small data object kept in a public array. Each Init method loads a named .protodata
 * TextAsset through Globals.Instance.BundleManager and wraps its bytes in ProtoData. It then
 * copies row i into slot i, so array order is file order. The getters read those arrays: some
 * index straight by VIP level, and the others scan rows that must be sorted in ascending order.
 */
using UnityEngine;
using System;
using m = m_client;

/// <summary>
/// 各系统的花费及属性数据
/// </summary>

public class ArmsData
{
	/// <summary>
	/// Copied from the config id; no lookup here uses it, since GetRestraintState selects the row
	/// by its array position.
	/// </summary>
	public int m_armID;
	/// <summary>
	/// One factor per target arm type, with slots 0 to 19 matching armType0 to armType19;
	/// GetRestraintState reads only each factor's sign.
	/// </summary>
	public float[] m_armType = new float[20];	

	public ArmsData(){}
	public void SetData(m.armsConfig info)
	{
		m_armID = info.id;
		// Each "%" is removed before parsing, so "15%" becomes 15f, not 0.15f. Text that still
		// isn't a number makes float.Parse throw, which aborts the whole table load.
		m_armType[0] = float.Parse(info.armType0.Replace("%", string.Empty));
		m_armType[1] = float.Parse(info.armType1.Replace("%", string.Empty));
		m_armType[2] = float.Parse(info.armType2.Replace("%", string.Empty));
		m_armType[3] = float.Parse(info.armType3.Replace("%", string.Empty));
		m_armType[4] = float.Parse(info.armType4.Replace("%", string.Empty));
		m_armType[5] = float.Parse(info.armType5.Replace("%", string.Empty));
		m_armType[6] = float.Parse(info.armType6.Replace("%", string.Empty));
		m_armType[7] = float.Parse(info.armType7.Replace("%", string.Empty));
		m_armType[8] = float.Parse(info.armType8.Replace("%", string.Empty));
		m_armType[9] = float.Parse(info.armType9.Replace("%", string.Empty));
		m_armType[10] = float.Parse(info.armType10.Replace("%", string.Empty));
		m_armType[11] = float.Parse(info.armType11.Replace("%", string.Empty));
		m_armType[12] = float.Parse(info.armType12.Replace("%", string.Empty));
		m_armType[13] = float.Parse(info.armType13.Replace("%", string.Empty));
		m_armType[14] = float.Parse(info.armType14.Replace("%", string.Empty));
		m_armType[15] = float.Parse(info.armType15.Replace("%", string.Empty));
		m_armType[16] = float.Parse(info.armType16.Replace("%", string.Empty));
		m_armType[17] = float.Parse(info.armType17.Replace("%", string.Empty));
		m_armType[18] = float.Parse(info.armType18.Replace("%", string.Empty));
		m_armType[19] = float.Parse(info.armType19.Replace("%", string.Empty));
	}
}

public class VipData
{
	public int m_VipLevel;
	public int m_Gold;
	public string m_VipDesc;
	public int m_MaxSlot;

	public VipData(){}
	public void SetData(m.vipConfig info)
	{
		m_VipLevel = info.vipLvl;
		m_Gold = info.gold;
		m_VipDesc = info.vipDesc;
		m_MaxSlot = info.maxSlot;
	}
}

/// <summary>
/// Holds the rows of three cost tables in one shape. Each overload copies buy count, VIP level and
/// price, putting vipLvl or vipLevel into the same m_VipLevel field so all cost lookups treat them
/// alike.
/// </summary>
public class AddValueData
{
	public int m_BuyTimes;
	public int m_VipLevel;
	public int m_BuyPrice;

	public AddValueData(){}
	public void SetData(m.tpcostsConfig info)
	{
		m_BuyTimes = info.buyTimes;
		m_VipLevel = info.vipLevel;
		m_BuyPrice = info.buyPrice;
	}
	public void SetData(m.bagcostsConfig info)
	{
		m_BuyTimes = info.buyTimes;
		m_VipLevel = info.vipLvl;
		m_BuyPrice = info.buyPrice;
	}
	public void SetData(m.pvpcostsConfig info)
	{
		m_BuyTimes = info.buyTimes;
		m_VipLevel = info.vipLevel;
		m_BuyPrice = info.buyPrice;
	}
}

public class OthersData 
{
	public int 		m_Id;
	public string 	m_Name;
	public float	m_Value;

	public OthersData(){}
	public void SetData(m.othersConfig info)
	{
		m_Id = info.id;
		m_Name = info.name;
		m_Value = info.Value;
	}
}

public class OtherDataManager
{
	public ArmsData[]		m_ArmsData;
	public VipData[] 		m_VipsData;
	public AddValueData[]	m_EnergyCostDatas;
	public AddValueData[]	m_BagCostDatas;
	public AddValueData[]	m_PvpCostDatas;

	public OthersData[] m_OtherDatas;
	/// <summary>
	/// All loading happens here, in this fixed order, so BundleManager must be ready before the
	/// manager is constructed.
	/// </summary>
	public OtherDataManager()
	{
		InitArmsConfig();
		InitVipConfig();
		InitEnergyCostConfig();
		InitBagCostConfig();
		InitPvpCostConfig();

		InitOtherDataConfig();
	}
	private void InitArmsConfig()
	{
		TextAsset content = (TextAsset)(Globals.Instance.BundleManager.LoadResource("ClientProto","armsConfig.protodata"));
		
		ProtoData<m.armsConfig> infos = new ProtoData<m.armsConfig>(content.bytes); 
		
		// The array size comes from the row count, and row i goes to slot i; an empty table yields
		// a zero-length array.
		m_ArmsData = new ArmsData[infos.Count];
		for(int i=0; i < infos.Count; i++)
		{
			m.armsConfig info = infos[i];
			
			ArmsData data = new ArmsData();
			data.SetData(info);
			
			m_ArmsData[i] = data;
		}
	}

	private void InitVipConfig()
	{
		TextAsset content = (TextAsset)(Globals.Instance.BundleManager.LoadResource("ClientProto","vipConfig.protodata"));

		ProtoData<m.vipConfig> infos = new ProtoData<m.vipConfig>(content.bytes); 

		m_VipsData = new VipData[infos.Count];
		for(int i=0; i < infos.Count; i++)
		{
			m.vipConfig info = infos[i];
			
			VipData data = new VipData();
			data.SetData(info);
			
			m_VipsData[i] = data;
		}
	}

	private void InitEnergyCostConfig()
	{
		TextAsset content = (TextAsset)(Globals.Instance.BundleManager.LoadResource("ClientProto","tpcostsConfig.protodata"));
		
		ProtoData<m.tpcostsConfig> infos = new ProtoData<m.tpcostsConfig>(content.bytes); 
		
		m_EnergyCostDatas = new AddValueData[infos.Count];
		for(int i=0; i < infos.Count; i++)
		{
			m.tpcostsConfig info = infos[i];
			
			AddValueData data = new AddValueData();
			data.SetData(info);
			
			m_EnergyCostDatas[i] = data;
		}
	}

	private void InitBagCostConfig()
	{
		TextAsset content = (TextAsset)(Globals.Instance.BundleManager.LoadResource("ClientProto","bagcostsConfig.protodata"));
		
		ProtoData<m.bagcostsConfig> infos = new ProtoData<m.bagcostsConfig>(content.bytes); 
		
		m_BagCostDatas = new AddValueData[infos.Count];
		for(int i=0; i < infos.Count; i++)
		{
			m.bagcostsConfig info = infos[i];
			
			AddValueData data = new AddValueData();
			data.SetData(info);
			
			m_BagCostDatas[i] = data;
		}
	}

	private void InitPvpCostConfig()
	{
		TextAsset content = (TextAsset)(Globals.Instance.BundleManager.LoadResource("ClientProto","pvpcostsConfig.protodata"));
		
		ProtoData<m.pvpcostsConfig> infos = new ProtoData<m.pvpcostsConfig>(content.bytes); 
		
		m_PvpCostDatas = new AddValueData[infos.Count];
		for(int i=0; i < infos.Count; i++)
		{
			m.pvpcostsConfig info = infos[i];
			
			AddValueData data = new AddValueData();
			data.SetData(info);
			
			m_PvpCostDatas[i] = data;
		}
	}

	private void InitOtherDataConfig()
	{
		TextAsset content = (TextAsset)(Globals.Instance.BundleManager.LoadResource("ClientProto","othersConfig.protodata"));
		
		ProtoData<m.othersConfig> infos = new ProtoData<m.othersConfig>(content.bytes); 

		m_OtherDatas = new OthersData[infos.Count];
		for(int i=0; i < infos.Count; i++)
		{
			m.othersConfig info = infos[i];
			
			OthersData data = new OthersData();
			data.SetData(info);
			m_OtherDatas[i] = data;
		}
	}

	/// <summary>
	/// 防守方兵种a对进攻方兵种b的影响 0-克制 1-受限 -1-无影响
	/// </summary>
	public int GetRestraintState(int arm_b, int arm_t)
	{
		// arm_b selects the row by array position and arm_t selects column 0 to 19. An index
		// outside either range throws IndexOutOfRangeException.
		float factor = m_ArmsData[arm_b].m_armType[arm_t];
		// Only the sign matters: 0.5 gives 0, -0.5 gives 1, and 0 gives -1.
		if(factor > 0)
		{
			return 0;
		}
		else if(factor < 0)
		{
			return 1;
		}
		return -1;
	}
	
	public VipData GetVipData(int lvl)
	{
		// Levels 0 to 12 pass, and level n reads slot n, so row n must describe VIP level n. The
		// table needs at least 13 rows.
		if(lvl < 0 || lvl > 12)
		{
			return null;
		}
		else
		{
			return m_VipsData[lvl];
		}
	}

	//编辑器配置的这里一定要按从小到大的顺序进行配置
	public AddValueData GetEnergyCostData(int vipLevel)
	{
		if(vipLevel < 0 || vipLevel > 12)
		{
			return null;
		}
		else
		{
			AddValueData data = null;
			// Returns the last row whose m_VipLevel is not above vipLevel. With rows at levels 0,
			// 3 and 6, vipLevel 4 stops at the level-6 row and takes the level-3 row. vipLevel 7
			// reaches the last row and takes it. If the first row's level already exceeds
			// vipLevel, or the table is empty, the result is null.
			for(int i = 0, cnt = m_EnergyCostDatas.Length; i < cnt; ++i)
			{
				if(m_EnergyCostDatas[i].m_VipLevel > vipLevel)
				{
					if(i > 0)
						data = m_EnergyCostDatas[i-1];
					break;
				}
				else if(i == cnt - 1)
				{
					data = m_EnergyCostDatas[cnt - 1];
				}
			}
			return data;
		}
	}

	//编辑器配置的这里一定要按从小到大的顺序进行配置
	public AddValueData GetEnergyCostDataByTimes(int times)
	{
		// Returns the first row whose m_BuyTimes is at least times. With buy counts 1, 2 and 5,
		// times 3 returns the row for 5, and times 6 returns null.
		for(int i = 0, cnt = m_EnergyCostDatas.Length; i < cnt; ++i)
		{
			if(m_EnergyCostDatas[i].m_BuyTimes >= times)
			{
				return m_EnergyCostDatas[i];
			}
		}
		return null;
	}

	public AddValueData GetBagCostData(int vipLevel)
	{
		// Same 0 to 12 range as GetVipData, and it relies on bag cost rows sitting at slots equal
		// to their VIP level.
		if(vipLevel < 0 || vipLevel > 12)
		{
			return null;			
		}
		else
		{
			return m_BagCostDatas[vipLevel];
		}
	}

	public AddValueData GetPvpCostData(int vipLvl)
	{
		if(vipLvl < 0 || vipLvl > 12)
		{
			return null;			
		}
		else
		{
			// Indexes straight by vipLvl, so the PVP cost table must have one row per level from 0
			// to 12, in that order.
			return m_PvpCostDatas[vipLvl];
		}
	}

	public AddValueData GetPvpCostDataByTimes(int times)
	{
		// Scans the same way as GetEnergyCostDataByTimes and needs rows ascending by m_BuyTimes.
		for(int i = 0, cnt = m_PvpCostDatas.Length; i < cnt; ++i)
		{
			if(m_PvpCostDatas[i].m_BuyTimes >= times)
			{
				return m_PvpCostDatas[i];
			}
		}
		return null;
	}

	public OthersData GetOtherData(int index)
	{
		// Only the upper bound is checked, so callers must pass a non-negative index. Indices at
		// or past the end return null.
		if(index < m_OtherDatas.Length)
		{
			return m_OtherDatas[index];
		}
		return null;
	}
}
