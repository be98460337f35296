/*
 * Defines criteria that decide whether a file on disk, or an entry in a zip archive, matches a
 * selection query. SizeCriterion compares a length with a fixed size using one of six operators.
 * That length is the file's size on disk or the entry's uncompressed size. CompoundCriterion joins
 * two criteria with AND, OR or XOR, and it can nest, so a query forms a tree with criteria such as
 * SizeCriterion at its leaves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Ionic
{
    internal abstract class SelectionCriterion {
		internal abstract bool Evaluate(System.String filename);
		internal abstract bool Evaluate(Ionic.Zip.ZipEntry entry);
	}


	internal class SizeCriterion : SelectionCriterion {
		internal ComparisonOperator Operator;
		internal System.Int64 Size;
		
		public override System.String ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("size ").Append(EnumUtil.GetDescription(Operator)).Append(" ").Append(Size.ToString());
			return sb.ToString();
		}
		
		internal override bool Evaluate(System.String filename)
		{
			// FileInfo.Length throws FileNotFoundException when the path is missing or names a
			// directory.
			System.IO.FileInfo fi = new System.IO.FileInfo(filename);
			return _Evaluate(fi.Length);
		}
		
		
		// This method returns true if the length of the file
		// represented by the given filename matches the
		// size criterion specified by the query.
		private bool _Evaluate(System.Int64 Length) {
			bool result = false;
			// Example with Size 1000: a 1000-byte file matches GreaterThanOrEqualTo, EqualTo and
			// LesserThanOrEqualTo, but not GreaterThan. An operator value outside the six cases
			// throws.
			switch (this.Operator) {
				case (ComparisonOperator.GreaterThan):
					result = Length > this.Size;
					break;
				case (ComparisonOperator.GreaterThanOrEqualTo):
					result = Length >= this.Size;
					break;
				case (ComparisonOperator.LesserThan):
					result = Length < this.Size;
					break;
				case (ComparisonOperator.LesserThanOrEqualTo) :
					result = Length <= this.Size;
					break;
				case ComparisonOperator.EqualTo :
					result = Length == this.Size;
					break;
				case ComparisonOperator.NotEqualTo :
					result = Length != this.Size;
					break;
				default:
					throw new System.ArgumentException("Operator");
			}
			return result;
		}
		
		
		internal override bool Evaluate(Ionic.Zip.ZipEntry entry) 
		{
			return _Evaluate(entry.UncompressedSize);
		}
		
	}
	
	
	
	internal class CompoundCriterion : SelectionCriterion 
    {
		internal LogicalConjunction Conjunction;
		internal SelectionCriterion Left;
		private SelectionCriterion _Right;
		
		internal SelectionCriterion Right
		{
			get { return _Right; }
			// Keeps Conjunction in step with Right. Clearing Right sets NONE. Setting Right while
			// the conjunction is NONE makes it AND, and an OR or XOR already chosen is kept.
			set {
				_Right = value;
				if (value == null) {
					Conjunction = LogicalConjunction.NONE;
				}
				else {
					if (Conjunction== LogicalConjunction.NONE)
						Conjunction = LogicalConjunction.AND;
				}
			}
		}			
	
	
		internal override bool Evaluate(System.String filename)
		{
			bool result = Left.Evaluate(filename);
			// AND evaluates Right only when Left is true, and OR only when Left is false. XOR
			// always evaluates both. For example, false XOR true gives true.
			switch (this.Conjunction) {
				case LogicalConjunction.AND:
					if (result) 
						result = Right.Evaluate(filename);
					break;
				case LogicalConjunction.OR:
					if (!result) 
						result = Right.Evaluate(filename);
					break;
				case LogicalConjunction.XOR:
					result ^= Right.Evaluate(filename);
					break;
				default:
					// NONE, which means there is no Right, throws here.
					throw new System.ArgumentException("Conjunction");
			}
			return result;
		}
		
		public override System.String ToString()
		{
			StringBuilder sb = new StringBuilder();
			// A missing child prints as "null", and the conjunction prints as its enum name, for
			// example "(… AND null)".
			sb
                .Append("(")
                .Append((Left==null) ? "null" : Left.ToString())
				.Append(" ")
                .Append(this.Conjunction.ToString())
				.Append(" ")
                .Append((Right==null) ? "null" : Right.ToString())
                .Append(")");
            return sb.ToString();
		}

		internal override bool Evaluate(Ionic.Zip.ZipEntry entry) 
		{
			bool result = Left.Evaluate(entry);
			// This overload has no default case, so a conjunction outside the three cases, such as
			// NONE, returns Left's result alone.
			switch (this.Conjunction) {
				case LogicalConjunction.AND:
					if (result) result = Right.Evaluate(entry);
					break;
				case LogicalConjunction.OR:
					if (!result) result = Right.Evaluate(entry);
					break;
				case LogicalConjunction.XOR:
					result ^= Right.Evaluate(entry);
					break;
			}
			return result;
		}
	}
}
