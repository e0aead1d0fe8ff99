/*
 * Carries a customer record with credit-related fields as a JSON message and gives it value
 * semantics. Each property maps to a camelCase JSON key, and a property left null is dropped on
 * serialization rather than written as null. ToString renders a readable dump and ToJson produces
 * indented JSON. Equals, GetHashCode and the == and != operators compare all 40 properties one by
 * one, so two separately built instances with the same contents count as equal. The [Required]
 * markers come from DataAnnotations, and no code shown here checks them, IsValid included.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Customer
    /// </summary>
    [DataContract]
    public class CustomerCreditsCustomerMessage : ICanonicalModel
    { 

        /// <summary>
        /// CustomerName
        /// </summary>
        /// <value>CustomerName</value>
        [Required]
        [JsonProperty("customerName", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerName { get; set; }

        /// <summary>
        /// CpfCnpj
        /// </summary>
        /// <value>CpfCnpj</value>
        [Required]
        [JsonProperty("cpfCnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string CpfCnpj { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        /// <value>Email</value>
        [Required]
        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// Código do cliente
        /// </summary>
        /// <value>Código do cliente</value>
        [Required]
        [JsonProperty("customerId", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerId { get; set; }

        /// <summary>
        /// CustomerType
        /// </summary>
        /// <value>CustomerType</value>
        [Required]
        [JsonProperty("customerType", NullValueHandling = NullValueHandling.Ignore)]
        public string CustomerType { get; set; }

        /// <summary>
        /// ContactId
        /// </summary>
        /// <value>ContactId</value>
        [Required]
        [JsonProperty("contactId", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactId { get; set; }

        /// <summary>
        /// BranchId
        /// </summary>
        /// <value>BranchId</value>
        [Required]
        [JsonProperty("branchId", NullValueHandling = NullValueHandling.Ignore)]
        public string BranchId { get; set; }

        /// <summary>
        /// RgIe
        /// </summary>
        /// <value>RgIe</value>
        [Required]
        [JsonProperty("rgIe", NullValueHandling = NullValueHandling.Ignore)]
        public string RgIe { get; set; }

        /// <summary>
        /// País do cliente
        /// </summary>
        /// <value>País do cliente</value>
        [Required]
        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        /// <summary>
        /// Zip Code do cliente
        /// </summary>
        /// <value>Zip Code do cliente</value>
        [Required]
        [JsonProperty("zipCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ZipCode { get; set; }

        /// <summary>
        /// Bairro do cliente
        /// </summary>
        /// <value>Bairro do cliente</value>
        [Required]
        [JsonProperty("neighbourhood", NullValueHandling = NullValueHandling.Ignore)]
        public string Neighbourhood { get; set; }

        /// <summary>
        /// Cidade do cliente
        /// </summary>
        /// <value>Cidade do cliente</value>
        [Required]
        [JsonProperty("city", NullValueHandling = NullValueHandling.Ignore)]
        public string City { get; set; }

        /// <summary>
        /// Customer Additional address
        /// </summary>
        /// <value>Customer Additional address</value>
        [Required]
        [JsonProperty("additionalAddress", NullValueHandling = NullValueHandling.Ignore)]
        public string AdditionalAddress { get; set; }

        /// <summary>
        /// Número das edificações do cliente
        /// </summary>
        /// <value>Número das edificações do cliente</value>
        [Required]
        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }

        /// <summary>
        /// Rua do cliente
        /// </summary>
        /// <value>Rua do cliente</value>
        [Required]
        [JsonProperty("street", NullValueHandling = NullValueHandling.Ignore)]
        public string Street { get; set; }

        /// <summary>
        /// Estado do cliente
        /// </summary>
        /// <value>Estado do cliente</value>
        [Required]
        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        /// <summary>
        /// IsIndividual
        /// </summary>
        /// <value>IsIndividual</value>
        [Required]
        [JsonProperty("isIndividual", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsIndividual { get; set; }

        /// <summary>
        /// RegisterDate
        /// </summary>
        /// <value>RegisterDate</value>
        [Required]
        [JsonProperty("registerDate", NullValueHandling = NullValueHandling.Ignore)]
        public string RegisterDate { get; set; }

        /// <summary>
        /// DateOfBirth
        /// </summary>
        /// <value>DateOfBirth</value>
        [Required]
        [JsonProperty("dateOfBirth", NullValueHandling = NullValueHandling.Ignore)]
        public string DateOfBirth { get; set; }

        /// <summary>
        /// Gender
        /// </summary>
        /// <value>Gender</value>
        [Required]
        [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
        public string Gender { get; set; }

        /// <summary>
        /// Telephone
        /// </summary>
        /// <value>Telephone</value>
        [Required]
        [JsonProperty("telephone", NullValueHandling = NullValueHandling.Ignore)]
        public string Telephone { get; set; }

        /// <summary>
        /// TelephoneDistrictNumber
        /// </summary>
        /// <value>TelephoneDistrictNumber</value>
        [Required]
        [JsonProperty("telephoneDistrictNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string TelephoneDistrictNumber { get; set; }

        /// <summary>
        /// Mobile
        /// </summary>
        /// <value>Mobile</value>
        [Required]
        [JsonProperty("mobile", NullValueHandling = NullValueHandling.Ignore)]
        public string Mobile { get; set; }

        /// <summary>
        /// MobileDistrictNumber
        /// </summary>
        /// <value>MobileDistrictNumber</value>
        [Required]
        [JsonProperty("mobileDistrictNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string MobileDistrictNumber { get; set; }

        /// <summary>
        /// StreetType
        /// </summary>
        /// <value>StreetType</value>
        [Required]
        [JsonProperty("streetType", NullValueHandling = NullValueHandling.Ignore)]
        public string StreetType { get; set; }

        /// <summary>
        /// NickName
        /// </summary>
        /// <value>NickName</value>
        [Required]
        [JsonProperty("nickName", NullValueHandling = NullValueHandling.Ignore)]
        public string NickName { get; set; }

        /// <summary>
        /// HasNewsletter
        /// </summary>
        /// <value>HasNewsletter</value>
        [Required]
        [JsonProperty("hasNewsletter", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasNewsletter { get; set; }

        /// <summary>
        /// HasNoCredit
        /// </summary>
        /// <value>HasNoCredit</value>
        [Required]
        [JsonProperty("hasNoCredit", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasNoCredit { get; set; }

        /// <summary>
        /// HasSPCRegister
        /// </summary>
        /// <value>HasSPCRegister</value>
        [Required]
        [JsonProperty("hasSPCRegister", NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasSPCRegister { get; set; }

        /// <summary>
        /// IsBlockedOnB2C
        /// </summary>
        /// <value>IsBlockedOnB2C</value>
        [Required]
        [JsonProperty("isBlockedOnB2C", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsBlockedOnB2C { get; set; }

        /// <summary>
        /// FaxNumber
        /// </summary>
        /// <value>FaxNumber</value>
        [Required]
        [JsonProperty("faxNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string FaxNumber { get; set; }

        /// <summary>
        /// CreditLimit
        /// </summary>
        /// <value>CreditLimit</value>
        [Required]
        [JsonProperty("creditLimit", NullValueHandling = NullValueHandling.Ignore)]
        public double? CreditLimit { get; set; }

        /// <summary>
        /// TotalCreditLimit
        /// </summary>
        /// <value>TotalCreditLimit</value>
        [Required]
        [JsonProperty("totalCreditLimit", NullValueHandling = NullValueHandling.Ignore)]
        public double? TotalCreditLimit { get; set; }

        /// <summary>
        /// Observation
        /// </summary>
        /// <value>Observation</value>
        [Required]
        [JsonProperty("observation", NullValueHandling = NullValueHandling.Ignore)]
        public string Observation { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        /// <value>Status</value>
        [Required]
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public double? Status { get; set; }

        /// <summary>
        /// HasNoCheckAnalysis
        /// </summary>
        /// <value>HasNoCheckAnalysis</value>
        [Required]
        [JsonProperty("hasNoCheckAnalysis", NullValueHandling = NullValueHandling.Ignore)]
        public double? HasNoCheckAnalysis { get; set; }

        /// <summary>
        /// MaritalStatus
        /// </summary>
        /// <value>MaritalStatus</value>
        [Required]
        [JsonProperty("maritalStatus", NullValueHandling = NullValueHandling.Ignore)]
        public double? MaritalStatus { get; set; }

        /// <summary>
        /// Profession
        /// </summary>
        /// <value>Profession</value>
        [Required]
        [JsonProperty("profession", NullValueHandling = NullValueHandling.Ignore)]
        public string Profession { get; set; }

        /// <summary>
        /// CustomerExecutionStatus
        /// </summary>
        /// <value>CustomerExecutionStatus</value>
        [Required]
        [JsonProperty("customerExecutionStatus", NullValueHandling = NullValueHandling.Ignore)]
        public double? CustomerExecutionStatus { get; set; }

        /// <summary>
        /// UpdateDate
        /// </summary>
        /// <value>UpdateDate</value>
        [Required]
        [JsonProperty("updateDate", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdateDate { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // One line is appended per property, in declaration order. ToString, Equals and
            // GetHashCode each list the 40 properties by hand and none finds members by
            // reflection, so a new property has to be added to all three.
            var sb = new StringBuilder();
            // The header names the type without the Message suffix, so any log search or test
            // expectation must match "class CustomerCreditsCustomer {" and not the C# class name.
            sb.Append("class CustomerCreditsCustomer {\n");
            // StringBuilder.Append with a null string appends nothing, so a missing CustomerName
            // leaves "  CustomerName: " followed straight by the newline. The same holds for every
            // string property below, so null and empty cannot be told apart in this output.
            sb.Append("  CustomerName: ").Append(CustomerName).Append("\n");
            sb.Append("  CpfCnpj: ").Append(CpfCnpj).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("  CustomerId: ").Append(CustomerId).Append("\n");
            sb.Append("  CustomerType: ").Append(CustomerType).Append("\n");
            sb.Append("  ContactId: ").Append(ContactId).Append("\n");
            sb.Append("  BranchId: ").Append(BranchId).Append("\n");
            sb.Append("  RgIe: ").Append(RgIe).Append("\n");
            sb.Append("  Country: ").Append(Country).Append("\n");
            sb.Append("  ZipCode: ").Append(ZipCode).Append("\n");
            sb.Append("  Neighbourhood: ").Append(Neighbourhood).Append("\n");
            sb.Append("  City: ").Append(City).Append("\n");
            sb.Append("  AdditionalAddress: ").Append(AdditionalAddress).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("  Street: ").Append(Street).Append("\n");
            sb.Append("  State: ").Append(State).Append("\n");
            // IsIndividual is a bool? and binds to Append(object). A null value boxes to a null
            // reference and prints nothing, while true prints "True" and false prints "False",
            // capitalised as Boolean.ToString writes them.
            sb.Append("  IsIndividual: ").Append(IsIndividual).Append("\n");
            sb.Append("  RegisterDate: ").Append(RegisterDate).Append("\n");
            sb.Append("  DateOfBirth: ").Append(DateOfBirth).Append("\n");
            sb.Append("  Gender: ").Append(Gender).Append("\n");
            sb.Append("  Telephone: ").Append(Telephone).Append("\n");
            sb.Append("  TelephoneDistrictNumber: ").Append(TelephoneDistrictNumber).Append("\n");
            sb.Append("  Mobile: ").Append(Mobile).Append("\n");
            sb.Append("  MobileDistrictNumber: ").Append(MobileDistrictNumber).Append("\n");
            sb.Append("  StreetType: ").Append(StreetType).Append("\n");
            sb.Append("  NickName: ").Append(NickName).Append("\n");
            // These four flags follow the same rule as IsIndividual: a blank value after the label
            // means null, never false.
            sb.Append("  HasNewsletter: ").Append(HasNewsletter).Append("\n");
            sb.Append("  HasNoCredit: ").Append(HasNoCredit).Append("\n");
            sb.Append("  HasSPCRegister: ").Append(HasSPCRegister).Append("\n");
            sb.Append("  IsBlockedOnB2C: ").Append(IsBlockedOnB2C).Append("\n");
            sb.Append("  FaxNumber: ").Append(FaxNumber).Append("\n");
            // CreditLimit and the other double? values are formatted by Double.ToString under the
            // current culture. So 1500.5 prints "1500.5" under an English or invariant culture but
            // "1500,5" under pt-BR, which makes this text unsuited to parsing, unlike the ToJson
            // output.
            sb.Append("  CreditLimit: ").Append(CreditLimit).Append("\n");
            sb.Append("  TotalCreditLimit: ").Append(TotalCreditLimit).Append("\n");
            sb.Append("  Observation: ").Append(Observation).Append("\n");
            // Status, HasNoCheckAnalysis, MaritalStatus and CustomerExecutionStatus are double?
            // rather than integers. A whole value such as 2 prints as "2" here, while ToJson
            // writes it as 2.0.
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  HasNoCheckAnalysis: ").Append(HasNoCheckAnalysis).Append("\n");
            sb.Append("  MaritalStatus: ").Append(MaritalStatus).Append("\n");
            sb.Append("  Profession: ").Append(Profession).Append("\n");
            sb.Append("  CustomerExecutionStatus: ").Append(CustomerExecutionStatus).Append("\n");
            sb.Append("  UpdateDate: ").Append(UpdateDate).Append("\n");
            // The closing brace also ends with a newline. An instance with every property null
            // still yields 42 lines: the header, 40 labels with empty values, and the brace.
            sb.Append("}\n");
            // A new string is built on every call and nothing is cached, so the text always
            // reflects the current property values.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Writes keys under their JsonProperty names and leaves out every null property,
            // because each is marked NullValueHandling.Ignore. An instance with only Email set
            // yields an object with a single "email" key. Because the class carries
            // [DataContract], Json.NET serializes only members marked with JsonProperty or
            // DataMember, so a new property lacking both never appears here. Doubles are written
            // culture-invariantly, so 1500.5 stays 1500.5 whatever the thread culture.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
           // A null argument is never equal, which keeps x.Equals(null) false for every non-null
           // x.
           if (ReferenceEquals(null, obj)) return false;
           // Same-reference shortcut that skips the 40 field comparisons.
           if (ReferenceEquals(this, obj)) return true;
           // Requires the exact runtime type, so an instance of a derived class never equals a
           // base instance even with identical fields, whichever side calls Equals. After this
           // check the cast cannot fail, and the typed overload does the field work.
           return obj.GetType() == GetType() && Equals((CustomerCreditsCustomerMessage)obj);
        }

        /// <summary>
        /// Returns true if CustomerCreditsCustomerMessage instances are equal
        /// </summary>
        /// <param name="other">Instance of CustomerCreditsCustomerMessage to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CustomerCreditsCustomerMessage other)
        {
            // Uses ReferenceEquals because == is overloaded for this type and would route through
            // object.Equals. The explicit reference test keeps this path free of operator calls.
            if (ReferenceEquals(null, other)) return false;
            // Identity shortcut as in the object overload, so comparing an instance with itself
            // never walks the field list.
            if (ReferenceEquals(this, other)) return true;

            // Each clause reads a == b || (a != null && a.Equals(b)), since && binds tighter than
            // ||. Both null passes the first test, and exactly one null fails both. String fields
            // compare ordinally and case-sensitively, so "Rua A" differs from "rua a" and null
            // differs from "". For the double? fields the second test matters: NaN == NaN is
            // false, but Nullable<double>.Equals boxes the other value and Double.Equals treats
            // NaN as equal to NaN, so two instances whose CreditLimit is NaN still compare equal.
            // The && chain stops at the first field that differs, in declaration order.
            return 
                (
                    CustomerName == other.CustomerName ||
                    CustomerName != null &&
                    CustomerName.Equals(other.CustomerName)
                ) && 
                (
                    CpfCnpj == other.CpfCnpj ||
                    CpfCnpj != null &&
                    CpfCnpj.Equals(other.CpfCnpj)
                ) && 
                (
                    Email == other.Email ||
                    Email != null &&
                    Email.Equals(other.Email)
                ) && 
                (
                    CustomerId == other.CustomerId ||
                    CustomerId != null &&
                    CustomerId.Equals(other.CustomerId)
                ) && 
                (
                    CustomerType == other.CustomerType ||
                    CustomerType != null &&
                    CustomerType.Equals(other.CustomerType)
                ) && 
                (
                    ContactId == other.ContactId ||
                    ContactId != null &&
                    ContactId.Equals(other.ContactId)
                ) && 
                (
                    BranchId == other.BranchId ||
                    BranchId != null &&
                    BranchId.Equals(other.BranchId)
                ) && 
                (
                    RgIe == other.RgIe ||
                    RgIe != null &&
                    RgIe.Equals(other.RgIe)
                ) && 
                (
                    Country == other.Country ||
                    Country != null &&
                    Country.Equals(other.Country)
                ) && 
                (
                    ZipCode == other.ZipCode ||
                    ZipCode != null &&
                    ZipCode.Equals(other.ZipCode)
                ) && 
                (
                    Neighbourhood == other.Neighbourhood ||
                    Neighbourhood != null &&
                    Neighbourhood.Equals(other.Neighbourhood)
                ) && 
                (
                    City == other.City ||
                    City != null &&
                    City.Equals(other.City)
                ) && 
                (
                    AdditionalAddress == other.AdditionalAddress ||
                    AdditionalAddress != null &&
                    AdditionalAddress.Equals(other.AdditionalAddress)
                ) && 
                (
                    Number == other.Number ||
                    Number != null &&
                    Number.Equals(other.Number)
                ) && 
                (
                    Street == other.Street ||
                    Street != null &&
                    Street.Equals(other.Street)
                ) && 
                (
                    State == other.State ||
                    State != null &&
                    State.Equals(other.State)
                ) && 
                (
                    IsIndividual == other.IsIndividual ||
                    IsIndividual != null &&
                    IsIndividual.Equals(other.IsIndividual)
                ) && 
                (
                    RegisterDate == other.RegisterDate ||
                    RegisterDate != null &&
                    RegisterDate.Equals(other.RegisterDate)
                ) && 
                (
                    DateOfBirth == other.DateOfBirth ||
                    DateOfBirth != null &&
                    DateOfBirth.Equals(other.DateOfBirth)
                ) && 
                (
                    Gender == other.Gender ||
                    Gender != null &&
                    Gender.Equals(other.Gender)
                ) && 
                (
                    Telephone == other.Telephone ||
                    Telephone != null &&
                    Telephone.Equals(other.Telephone)
                ) && 
                (
                    TelephoneDistrictNumber == other.TelephoneDistrictNumber ||
                    TelephoneDistrictNumber != null &&
                    TelephoneDistrictNumber.Equals(other.TelephoneDistrictNumber)
                ) && 
                (
                    Mobile == other.Mobile ||
                    Mobile != null &&
                    Mobile.Equals(other.Mobile)
                ) && 
                (
                    MobileDistrictNumber == other.MobileDistrictNumber ||
                    MobileDistrictNumber != null &&
                    MobileDistrictNumber.Equals(other.MobileDistrictNumber)
                ) && 
                (
                    StreetType == other.StreetType ||
                    StreetType != null &&
                    StreetType.Equals(other.StreetType)
                ) && 
                (
                    NickName == other.NickName ||
                    NickName != null &&
                    NickName.Equals(other.NickName)
                ) && 
                (
                    HasNewsletter == other.HasNewsletter ||
                    HasNewsletter != null &&
                    HasNewsletter.Equals(other.HasNewsletter)
                ) && 
                (
                    HasNoCredit == other.HasNoCredit ||
                    HasNoCredit != null &&
                    HasNoCredit.Equals(other.HasNoCredit)
                ) && 
                (
                    HasSPCRegister == other.HasSPCRegister ||
                    HasSPCRegister != null &&
                    HasSPCRegister.Equals(other.HasSPCRegister)
                ) && 
                (
                    IsBlockedOnB2C == other.IsBlockedOnB2C ||
                    IsBlockedOnB2C != null &&
                    IsBlockedOnB2C.Equals(other.IsBlockedOnB2C)
                ) && 
                (
                    FaxNumber == other.FaxNumber ||
                    FaxNumber != null &&
                    FaxNumber.Equals(other.FaxNumber)
                ) && 
                (
                    CreditLimit == other.CreditLimit ||
                    CreditLimit != null &&
                    CreditLimit.Equals(other.CreditLimit)
                ) && 
                (
                    TotalCreditLimit == other.TotalCreditLimit ||
                    TotalCreditLimit != null &&
                    TotalCreditLimit.Equals(other.TotalCreditLimit)
                ) && 
                (
                    Observation == other.Observation ||
                    Observation != null &&
                    Observation.Equals(other.Observation)
                ) && 
                (
                    Status == other.Status ||
                    Status != null &&
                    Status.Equals(other.Status)
                ) && 
                (
                    HasNoCheckAnalysis == other.HasNoCheckAnalysis ||
                    HasNoCheckAnalysis != null &&
                    HasNoCheckAnalysis.Equals(other.HasNoCheckAnalysis)
                ) && 
                (
                    MaritalStatus == other.MaritalStatus ||
                    MaritalStatus != null &&
                    MaritalStatus.Equals(other.MaritalStatus)
                ) && 
                (
                    Profession == other.Profession ||
                    Profession != null &&
                    Profession.Equals(other.Profession)
                ) && 
                (
                    CustomerExecutionStatus == other.CustomerExecutionStatus ||
                    CustomerExecutionStatus != null &&
                    CustomerExecutionStatus.Equals(other.CustomerExecutionStatus)
                ) && 
                (
                    UpdateDate == other.UpdateDate ||
                    UpdateDate != null &&
                    UpdateDate.Equals(other.UpdateDate)
                )
                ;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Every property that Equals compares feeds the hash, each through its own
            // GetHashCode, so equal instances yield equal hashes as Dictionary and HashSet
            // require. The value is recomputed from the current properties on each call, so
            // setting a property on an instance already used as a key changes its hash and the
            // collection will no longer find it.
            unchecked // Overflow is fine, just wrap
            {
                // With every property null no branch runs, and the method returns exactly 41.
                int hash = 41;
                
                // A null field is skipped rather than mixed in as zero. So an object with only
                // Email = "x" and one with only City = "x" get the same hash; that collision is
                // allowed, and Equals tells them apart.
                if (CustomerName != null)
                    hash = hash * 59 + CustomerName.GetHashCode();
				
                // String.GetHashCode is only guaranteed stable within one process, and on .NET
                // Core it differs between runs. So this hash must not be stored or sent in a
                // message and compared later.
                if (CpfCnpj != null)
                    hash = hash * 59 + CpfCnpj.GetHashCode();
				
                if (Email != null)
                    hash = hash * 59 + Email.GetHashCode();
				
                if (CustomerId != null)
                    hash = hash * 59 + CustomerId.GetHashCode();
				
                if (CustomerType != null)
                    hash = hash * 59 + CustomerType.GetHashCode();
				
                if (ContactId != null)
                    hash = hash * 59 + ContactId.GetHashCode();
				
                if (BranchId != null)
                    hash = hash * 59 + BranchId.GetHashCode();
				
                if (RgIe != null)
                    hash = hash * 59 + RgIe.GetHashCode();
				
                if (Country != null)
                    hash = hash * 59 + Country.GetHashCode();
				
                if (ZipCode != null)
                    hash = hash * 59 + ZipCode.GetHashCode();
				
                if (Neighbourhood != null)
                    hash = hash * 59 + Neighbourhood.GetHashCode();
				
                if (City != null)
                    hash = hash * 59 + City.GetHashCode();
				
                if (AdditionalAddress != null)
                    hash = hash * 59 + AdditionalAddress.GetHashCode();
				
                if (Number != null)
                    hash = hash * 59 + Number.GetHashCode();
				
                if (Street != null)
                    hash = hash * 59 + Street.GetHashCode();
				
                if (State != null)
                    hash = hash * 59 + State.GetHashCode();
				
                // Nullable<bool>.GetHashCode returns the wrapped value's hash, 1 for true and 0
                // for false. With only IsIndividual = true set, hash = 41 * 59 + 1 = 2420. Adding
                // HasNewsletter = false gives 2420 * 59 + 0 = 142780, so a false flag still
                // changes the result, because the multiply runs even when the added term is zero.
                if (IsIndividual != null)
                    hash = hash * 59 + IsIndividual.GetHashCode();
				
                if (RegisterDate != null)
                    hash = hash * 59 + RegisterDate.GetHashCode();
				
                if (DateOfBirth != null)
                    hash = hash * 59 + DateOfBirth.GetHashCode();
				
                if (Gender != null)
                    hash = hash * 59 + Gender.GetHashCode();
				
                if (Telephone != null)
                    hash = hash * 59 + Telephone.GetHashCode();
				
                if (TelephoneDistrictNumber != null)
                    hash = hash * 59 + TelephoneDistrictNumber.GetHashCode();
				
                if (Mobile != null)
                    hash = hash * 59 + Mobile.GetHashCode();
				
                if (MobileDistrictNumber != null)
                    hash = hash * 59 + MobileDistrictNumber.GetHashCode();
				
                if (StreetType != null)
                    hash = hash * 59 + StreetType.GetHashCode();
				
                if (NickName != null)
                    hash = hash * 59 + NickName.GetHashCode();
				
                if (HasNewsletter != null)
                    hash = hash * 59 + HasNewsletter.GetHashCode();
				
                if (HasNoCredit != null)
                    hash = hash * 59 + HasNoCredit.GetHashCode();
				
                if (HasSPCRegister != null)
                    hash = hash * 59 + HasSPCRegister.GetHashCode();
				
                if (IsBlockedOnB2C != null)
                    hash = hash * 59 + IsBlockedOnB2C.GetHashCode();
				
                if (FaxNumber != null)
                    hash = hash * 59 + FaxNumber.GetHashCode();
				
                // The double? fields hash the same way as the flags, through the wrapped Double's
                // hash. With many fields set, the running value has long since wrapped: the seed
                // alone grows to 41 * 59^5, about 2.9e10, after five multiplications, well past
                // Int32.MaxValue. So negative results are normal and carry no meaning.
                if (CreditLimit != null)
                    hash = hash * 59 + CreditLimit.GetHashCode();
				
                if (TotalCreditLimit != null)
                    hash = hash * 59 + TotalCreditLimit.GetHashCode();
				
                if (Observation != null)
                    hash = hash * 59 + Observation.GetHashCode();
				
                if (Status != null)
                    hash = hash * 59 + Status.GetHashCode();
				
                if (HasNoCheckAnalysis != null)
                    hash = hash * 59 + HasNoCheckAnalysis.GetHashCode();
				
                if (MaritalStatus != null)
                    hash = hash * 59 + MaritalStatus.GetHashCode();
				
                if (Profession != null)
                    hash = hash * 59 + Profession.GetHashCode();
				
                if (CustomerExecutionStatus != null)
                    hash = hash * 59 + CustomerExecutionStatus.GetHashCode();
				
                // UpdateDate is the last of the 40 properties, folded in the same order that
                // ToString and Equals use. Reordering these blocks would change the hash values,
                // but equal instances would still get equal hashes.
                if (UpdateDate != null)
                    hash = hash * 59 + UpdateDate.GetHashCode();
                
                // The result can be any int, negative included. Equal instances are guaranteed
                // equal hashes, but different instances are not guaranteed different ones.
                return hash;
            }
        }

        #region Operators
        #pragma warning disable 1591

        /// <summary>
        /// Delegates to the static object.Equals(object, object). It returns true when both sides
        /// are null or the same reference, false when exactly one is null, and otherwise calls the
        /// overridden Equals(object). So a == b means value equality, and x == null yields a plain
        /// bool without calling a member on a null reference.
        /// </summary>
        public static bool operator ==(CustomerCreditsCustomerMessage left, CustomerCreditsCustomerMessage right)
        {
            // Inside this class, a two-argument Equals call can only bind to the inherited static
            // object.Equals, because both instance overloads take one argument.
            return Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of ==, so == and != never both hold for one pair.
        /// </summary>
        public static bool operator !=(CustomerCreditsCustomerMessage left, CustomerCreditsCustomerMessage right)
        {
            return !Equals(left, right);
        }

        #pragma warning restore 1591
        #endregion Operators

        /// <summary>
        /// Reports every instance as valid whatever its properties hold. No field is inspected, not
        /// even those marked [Required], unlike the content checks in CategoryMessage.IsValid.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }
    }
}
