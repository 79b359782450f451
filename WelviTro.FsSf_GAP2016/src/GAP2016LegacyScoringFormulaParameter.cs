/*
 * Legacy 2016 parameters whose defaults turn both leading-weight options off and set jump-the-gun
 * to 3 outside paragliding.
 */
using WelviTro.FsFsdb;
using System.Xml;
namespace WelviTro.FsSf_GAP2016
{
	public class GAP2016LegacyScoringFormulaParameter : WelviTro.FsFsdb.ScoreFormulaParameter
	{
		public GAP2016LegacyScoringFormulaParameter(XmlElement xe_t, bool is_pg_comp = true) 
			:base(xe_t, is_pg_comp)
		{
		}


		protected override void InitDefaults()
		{
			// The base defaults run first, so these assignments override them.
			base.InitDefaults();
			_use_proportional_leading_weight_if_nobody_in_goal = false;
			_double_leading_weight = false;
			if (!_is_pg_comp)
			{
				_jump_the_gun_factor = 3;
			}
		}
	}
}
